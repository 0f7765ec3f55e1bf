/*
 * Translates between three forms of a fiscal document event: the EventEnum event type, the
 * ProcessorEnum process type, and the numeric event-type code read from an event's XML.
 * GetSpecificEventProcessType turns raw XML into a ProcessorEnum. GetEventTypeByProcessType turns
 * a ProcessorEnum into an EventEnum, and GetEventProcessorTypeByEventType goes from EventEnum back
 * to ProcessorEnum. Each method is a stateless switch that falls back to Empty or Unknown for
 * anything it does not list, so the switches themselves never throw for an unlisted input. The
 * tables are kept in step by hand: a new event needs a case in each direction and, if it arrives
 * as XML, a code case too.
 */
using System;
using System.Linq;

using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.Events
{
    /// <summary>
    /// Helper className to manipulate documents and find some informations
    /// </summary>
    public static partial class EventsHelper
    {

        #region public methods

        /// <summary>
        /// Return the equivalent type of process for receipt processor by passed eventType
        /// </summary>
        /// <param name="singleEventType"></param>
        /// <returns></returns>
        public static ProcessorEnum GetEventProcessorTypeByEventType(EventEnum singleEventType)
        {
            // Each listed event type maps to exactly one process type. Most pairs differ only by
            // an Event suffix, but no name is derived from another, so every new event type needs
            // its own case here.
            switch (singleEventType)
            {
                // NFeCCe is the NFe case whose process type keeps the plain name without the Event
                // suffix. The reverse method and the XML lookup for code 110110 use this same
                // value, so all three methods agree on it.
                case EventEnum.NFeCCe:
                    {
                        return ProcessorEnum.NFeCCe;
                    }
                case EventEnum.NFeCanc:
                    {
                        return ProcessorEnum.NFeCancelEvent;
                    }
                case EventEnum.NFeOperationConfirm:
                    {
                        return ProcessorEnum.NFeOperationConfirmEvent;
                    }
                case EventEnum.NFeOperationKnowledge:
                    {
                        return ProcessorEnum.NFeOperationKnowledgeEvent;
                    }
                // These two cases pair NFeOperationUnknown with NFeOperationNotConfirmedEvent and
                // NFeOperationNotConfirmed with NFeOperationUnknownEvent.
                // GetEventTypeByProcessType uses the same pairing in reverse, so converting an
                // event type to a process type and back returns the starting value. Editing only
                // one of the two methods would break that round trip.
                case EventEnum.NFeOperationUnknown:
                    {
                        return ProcessorEnum.NFeOperationNotConfirmedEvent;
                    }
                case EventEnum.NFeOperationNotConfirmed:
                    {
                        return ProcessorEnum.NFeOperationUnknownEvent;
                    }
                case EventEnum.NFeEPEC:
                    {
                        return ProcessorEnum.NFeEPECEvent;
                    }
                // The eight extension-related cases come in first-time and second-time pairs for
                // request, cancel of request, response, and response to cancel. Each maps
                // one-to-one, and GetEventTypeByProcessType has the matching reverse case for
                // every one of them.
                case EventEnum.NFeRequestOfExtensionFirstTime:
                    {
                        return ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent;
                    }
                case EventEnum.NFeRequestOfExtensionSecondTime:
                    {
                        return ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent;
                    }
                case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                    {
                        return ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent;
                    }
                case EventEnum.NFeCancelOfRequestOfExtensionSecondTime:
                    {
                        return ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent;
                    }
                // Response events have their own XML codes, 411500 to 411503, in
                // GetSpecificEventProcessType, separate from the request codes 111500 to 111503.
                case EventEnum.NFeResponseOfRequestOfExtensionFirstTime:
                    {
                        return ProcessorEnum.NFeResponseOfRequestOfExtensionFirstTimeEvent;
                    }
                case EventEnum.NFeResponseOfRequestOfExtensionSecondTime:
                    {
                        return ProcessorEnum.NFeResponseOfRequestOfExtensionSecondTimeEvent;
                    }
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime:
                    {
                        return ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTimeEvent;
                    }
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime:
                    {
                        return ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTimeEvent;
                    }
                // GetSpecificEventProcessType has no case returning an MDFe process type, so among
                // these three methods this switch is the way to obtain one.
                case EventEnum.MDFeCancel:
                    {
                        return ProcessorEnum.MDFeCancelEvent;
                    }
                // Both closing variants share one process type. Going back through
                // GetEventTypeByProcessType yields MDFeClosing for either one, so a caller that
                // started with MDFeClosingFisco does not get that value back.
                case EventEnum.MDFeClosing:
                case EventEnum.MDFeClosingFisco:
                    {
                        return ProcessorEnum.MDFeCloseEvent;
                    }
                case EventEnum.MDFeConductorInclusion:
                    {
                        return ProcessorEnum.MDFeConductorInclusionEvent;
                    }
                case EventEnum.MDFeDFeInclusion:
                    {
                        return ProcessorEnum.MDFeDFeInclusionEvent;
                    }
                case EventEnum.MDFeTransportPayment:
                    {
                        return ProcessorEnum.MDFeTransportPaymentEvent;
                    }
                case EventEnum.MDFePaymentAlteration:
                    {
                        return ProcessorEnum.MDFePaymentAlterationEvent;
                    }
                case EventEnum.MDFeOperationConfirm:
                    {
                        return ProcessorEnum.MDFeOperationConfirmEvent;
                    }
                // CTe CCe, cancellation, multimodal and delivery receipt have process types here
                // but no code in the XML lookup. Among these methods, they are produced only from
                // an EventEnum.
                case EventEnum.CTeCCe:
                    {
                        return ProcessorEnum.CTeCCeEvent;
                    }
                case EventEnum.CTeCanc:
                    {
                        return ProcessorEnum.CTeCancEvent;
                    }
                case EventEnum.CTeMultimodal:
                    {
                        return ProcessorEnum.CTeMultimodalEvent;
                    }
                // Service delivery in disagreement and its cancellation are the CTe pair that the
                // XML lookup does recognize, by codes 610110 and 610111.
                case EventEnum.CTeServiceDeliveryInDisagreement:
                    {
                        return ProcessorEnum.CTeServiceDeliveryInDisagreementEvent;
                    }
                case EventEnum.CTeCancelServiceDeliveryInDisagreement:
                    {
                        return ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent;
                    }
                case EventEnum.CTeDeliveryReceipt:
                    {
                        return ProcessorEnum.CTeDeliveryReceiptEvent;
                    }
                case EventEnum.CTeCancDeliveryReceipt:
                    {
                        return ProcessorEnum.CTeCancDeliveryReceiptEvent;
                    }
                // Insuccess is split by document. The XML lookup maps 110190 and 110191 to these
                // CTe process types and maps 110192 and 110193 to NFe ones, but this switch has no
                // case for the NFe insuccess event types.
                case EventEnum.CTeInsuccess:
                    {
                        return ProcessorEnum.CTeInsuccessEvent;
                    }
                case EventEnum.CTeCancelInsuccess:
                    {
                        return ProcessorEnum.CTeCancelInsuccessEvent;
                    }
                // Payment link exists for both CTe and NFe, and in the XML lookup the single code
                // 110300 feeds both. Only the CTe side has a cancellation case here.
                case EventEnum.CTePaymentLink:
                    {
                        return ProcessorEnum.CTePaymentLinkEvent;
                    }
                case EventEnum.CTeCancelPaymentLink:
                    {
                        return ProcessorEnum.CTeCancelPaymentLinkEvent;
                    }
                case EventEnum.NFeFinancialConciliation:
                    {
                        return ProcessorEnum.NFeFinancialConciliationEvent;
                    }
                case EventEnum.NFeCancelFinancialConciliation:
                    {
                        return ProcessorEnum.NFeCancelFinancialConciliationEvent;
                    }
                case EventEnum.NFeGenericCancellationEvent:
                    {
                        return ProcessorEnum.NFeGenericCancellationEvent;
                    }
                // From effective payment through estimated delivery date, every NFe case maps
                // one-to-one by name and has both a reverse case and an XML code. These are
                // entries that survive a full trip from XML to process type to event type and
                // back.
                case EventEnum.NFeEffectivePayment:
                    {
                        return ProcessorEnum.NFeEffectivePaymentEvent;
                    }
                case EventEnum.NFeImportALCZFM:
                    {
                        return ProcessorEnum.NFeImportALCZFMEvent;
                    }
                // Loss or theft names differ in shape: the event type has Event in the middle
                // (NFeLossOrTheftEventBySupplier), while the process type puts it at the end
                // (NFeLossOrTheftBySupplierEvent). The acquirer variant follows the same pattern.
                case EventEnum.NFeLossOrTheftEventBySupplier:
                    {
                        return ProcessorEnum.NFeLossOrTheftBySupplierEvent;
                    }
                case EventEnum.NFeNoSupplyWithAdvancePayment:
                    {
                        return ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent;
                    }
                case EventEnum.NFePresumedCreditAppropriation:
                    {
                        return ProcessorEnum.NFePresumedCreditAppropriationEvent;
                    }
                case EventEnum.NFeLossOrTheftEventByAcquirer:
                    {
                        return ProcessorEnum.NFeLossOrTheftByAcquirerEvent;
                    }
                case EventEnum.NFeDebitAcceptanceByCreditNote:
                    {
                        return ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent;
                    }
                case EventEnum.NFeItemImmobilization:
                    {
                        return ProcessorEnum.NFeItemImmobilizationEvent;
                    }
                case EventEnum.NFeFuelCreditAppropriation:
                    {
                        return ProcessorEnum.NFeFuelCreditAppropriationEvent;
                    }
                case EventEnum.NFeDependentActivityCreditAppropriation:
                    {
                        return ProcessorEnum.NFeDependentActivityCreditAppropriationEvent;   
                    }
                // IBS and CBS transfers are separate members on each enum, and the XML lookup
                // tells them apart by codes 212110 and 212120.
                case EventEnum.NFeIBSTransfer:
                    {
                        return ProcessorEnum.NFeIBSTransferEvent;   
                    }
                case EventEnum.NFeCBSTransfer:
                    {
                        return ProcessorEnum.NFeCBSTransferEvent;   
                    }
                case EventEnum.NFeUpdateEstimatedDeliveryDate:
                    {
                        return ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent;   
                    }
                // The NFe payment link process type is reached from XML code 110300 only when the
                // XML text does not contain chCTe.
                case EventEnum.NFePaymentLink:
                    {
                        return ProcessorEnum.NFePaymentLinkEvent;
                    }
			}
            // Any event type without a case lands here, including ones that
            // GetEventTypeByProcessType can produce, such as NFeDeliveryReceipt, NFeCheckout,
            // NFeInterestedPlayer and NFeInsuccess. Callers get Empty, not an exception.
            return ProcessorEnum.Empty;
        }

        /// <summary>
        /// Get a event type for by process type passed
        /// </summary>
        /// <param name="processType">Process Type</param>
        /// <returns>Event type</returns>
        public static EventEnum GetEventTypeByProcessType(this ProcessorEnum processType)
        {
            // This is the reverse of the mapping above, written as an extension method so a call
            // can read processType.GetEventTypeByProcessType(). It lists more process types than
            // the forward switch covers, including values that only the XML lookup produces.
            switch (processType)
            {
                // Trace: XML code 110110 gives ProcessorEnum.NFeCCe, this case turns it into
                // EventEnum.NFeCCe, and GetEventProcessorTypeByEventType returns
                // ProcessorEnum.NFeCCe again.
                case ProcessorEnum.NFeCCe:
                    {
                        return EventEnum.NFeCCe;
                    }
                case ProcessorEnum.NFeCancelEvent:
                    {
                        return EventEnum.NFeCanc;
                    }
                case ProcessorEnum.NFeOperationConfirmEvent:
                    {
                        return EventEnum.NFeOperationConfirm;
                    }
                case ProcessorEnum.NFeOperationKnowledgeEvent:
                    {
                        return EventEnum.NFeOperationKnowledge;
                    }
                // This case keeps the same crosswise pairing as the forward method, so the
                // operation unknown and not confirmed values round-trip consistently between the
                // two switches.
                case ProcessorEnum.NFeOperationNotConfirmedEvent:
                    {
                        return EventEnum.NFeOperationUnknown;
                    }
                case ProcessorEnum.NFeOperationUnknownEvent:
                    {
                        return EventEnum.NFeOperationNotConfirmed;
                    }
                // NFe delivery receipt and its cancellation map to event types here. The forward
                // method has no case for those event types, so converting them back gives
                // ProcessorEnum.Empty.
                case ProcessorEnum.NFeDeliveryReceiptEvent:
                    {
                        return EventEnum.NFeDeliveryReceipt;
                    }
                case ProcessorEnum.NFeCancelOfDeliveryReceiptEvent:
                    {
                        return EventEnum.NFeCancDeliveryReceipt;
                    }
                case ProcessorEnum.NFeEPECEvent:
                    {
                        return EventEnum.NFeEPEC;
                    }
                case ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent:
                    {
                        return EventEnum.NFeRequestOfExtensionFirstTime;
                    }
                case ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent:
                    {
                        return EventEnum.NFeRequestOfExtensionSecondTime;
                    }
                case ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent:
                    {
                        return EventEnum.NFeCancelOfRequestOfExtensionFirstTime;
                    }
                case ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent:
                    {
                        return EventEnum.NFeCancelOfRequestOfExtensionSecondTime;
                    }
                case ProcessorEnum.NFeResponseOfRequestOfExtensionFirstTimeEvent:
                    {
                        return EventEnum.NFeResponseOfRequestOfExtensionFirstTime;
                    }
                case ProcessorEnum.NFeResponseOfRequestOfExtensionSecondTimeEvent:
                    {
                        return EventEnum.NFeResponseOfRequestOfExtensionSecondTime;
                    }
                case ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTimeEvent:
                    {
                        return EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime;
                    }
                case ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTimeEvent:
                    {
                        return EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime;
                    }
                case ProcessorEnum.MDFeCancelEvent:
                    {
                        return EventEnum.MDFeCancel;
                    }
                // The shared closing process type always returns MDFeClosing, so this method never
                // returns MDFeClosingFisco.
                case ProcessorEnum.MDFeCloseEvent:
                    {
                        return EventEnum.MDFeClosing;
                    }
                case ProcessorEnum.MDFeConductorInclusionEvent:
                    {
                        return EventEnum.MDFeConductorInclusion;
                    }
                case ProcessorEnum.MDFeDFeInclusionEvent:
                    {
                        return EventEnum.MDFeDFeInclusion;
                    }
                case ProcessorEnum.MDFeTransportPaymentEvent:
                    {
                        return EventEnum.MDFeTransportPayment;
                    }
                case ProcessorEnum.MDFeOperationConfirmEvent:
                    {
                        return EventEnum.MDFeOperationConfirm;
                    }
                case ProcessorEnum.MDFePaymentAlterationEvent:
                    {
                        return EventEnum.MDFePaymentAlteration;
                    }
                case ProcessorEnum.CTeCCeEvent:
                    {
                        return EventEnum.CTeCCe;
                    }
                case ProcessorEnum.CTeCancEvent:
                    {
                        return EventEnum.CTeCanc;
                    }
                case ProcessorEnum.CTeMultimodalEvent:
                    {
                        return EventEnum.CTeMultimodal;
                    }
                case ProcessorEnum.CTeServiceDeliveryInDisagreementEvent:
                    {
                        return EventEnum.CTeServiceDeliveryInDisagreement;
                    }
                case ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent:
                    {
                        return EventEnum.CTeCancelServiceDeliveryInDisagreement;
                    }
                case ProcessorEnum.CTeDeliveryReceiptEvent:
                    {
                        return EventEnum.CTeDeliveryReceipt;
                    }
                case ProcessorEnum.CTeCancDeliveryReceiptEvent:
                    {
                        return EventEnum.CTeCancDeliveryReceipt;
                    }
                // Checkout, checkout cancellation and interested player process types have no
                // Event suffix. They come from XML codes 700700, 700710 and 110150 and map to
                // event types that the forward method does not list.
                case ProcessorEnum.NFeCheckout:
                    {
                        return EventEnum.NFeCheckout;
                    }
                case ProcessorEnum.NFeCancCheckout:
                    {
                        return EventEnum.NFeCancCheckout;
                    }
                case ProcessorEnum.NFeInterestedPlayer:
                    {
                        return EventEnum.NFeInterestedPlayer;
                    }
                case ProcessorEnum.CTeInsuccessEvent:
                    {
                        return EventEnum.CTeInsuccess;
                    }
                case ProcessorEnum.CTeCancelInsuccessEvent:
                    {
                        return EventEnum.CTeCancelInsuccess;
                    }
                case ProcessorEnum.NFeFinancialConciliationEvent:
                    {
                        return EventEnum.NFeFinancialConciliation;
                    }
                case ProcessorEnum.NFeCancelFinancialConciliationEvent:
                    {
                        return EventEnum.NFeCancelFinancialConciliation;
                    }
                // The NFe insuccess pair is reached from XML codes 110192 and 110193, which are
                // distinct from the CTe insuccess codes 110190 and 110191.
                case ProcessorEnum.NFeInsuccessEvent:
                    {
                        return EventEnum.NFeInsuccess;
                    }
                case ProcessorEnum.NFeCancelInsuccessEvent:
                    {
                        return EventEnum.NFeCancelInsuccess;
                    }
                case ProcessorEnum.NFeGenericCancellationEvent:
                    {
                        return EventEnum.NFeGenericCancellationEvent;
                    }
                case ProcessorEnum.NFeEffectivePaymentEvent:
                    {
                        return EventEnum.NFeEffectivePayment;
                    }
                case ProcessorEnum.NFeImportALCZFMEvent:
                    {
                        return EventEnum.NFeImportALCZFM;
                    }
                // Trace: XML code 112130 yields NFeLossOrTheftBySupplierEvent, this case returns
                // NFeLossOrTheftEventBySupplier, and the forward method maps that back to
                // NFeLossOrTheftBySupplierEvent.
                case ProcessorEnum.NFeLossOrTheftBySupplierEvent:
                    {
                        return EventEnum.NFeLossOrTheftEventBySupplier;
                    }
                case ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent:
                    {
                        return EventEnum.NFeNoSupplyWithAdvancePayment;
                    }
                case ProcessorEnum.NFePresumedCreditAppropriationEvent:
                    {
                        return EventEnum.NFePresumedCreditAppropriation;
                    }
                case ProcessorEnum.NFeLossOrTheftByAcquirerEvent:
                    {
                        return EventEnum.NFeLossOrTheftEventByAcquirer;
                    }
                case ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent:
                    {
                        return EventEnum.NFeDebitAcceptanceByCreditNote;
                    }
                case ProcessorEnum.NFeItemImmobilizationEvent:
                    {
                        return EventEnum.NFeItemImmobilization;
                    }
                case ProcessorEnum.NFeFuelCreditAppropriationEvent:
                    {
                        return EventEnum.NFeFuelCreditAppropriation;
                    }
                case ProcessorEnum.NFeDependentActivityCreditAppropriationEvent:
                    {
                        return EventEnum.NFeDependentActivityCreditAppropriation;   
                    }
                case ProcessorEnum.NFeIBSTransferEvent:
                    {
                        return EventEnum.NFeIBSTransfer;   
                    }
                case ProcessorEnum.NFeCBSTransferEvent:
                    {
                        return EventEnum.NFeCBSTransfer;   
                    }
                case ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent:
                    {
                        return EventEnum.NFeUpdateEstimatedDeliveryDate;   
                    }
                // The CTe payment link cases come after the NFe ones here but are paired as in the
                // forward method. NFePaymentLinkEvent has its own case below.
                case ProcessorEnum.CTePaymentLinkEvent:
                    {
                        return EventEnum.CTePaymentLink;
                    }
                case ProcessorEnum.CTeCancelPaymentLinkEvent:
                    {
                        return EventEnum.CTeCancelPaymentLink;
                    }
                case ProcessorEnum.NFePaymentLinkEvent:
                    {
                        return EventEnum.NFePaymentLink;
                    }
            }
            // Any process type without a case, Empty included, yields Unknown. A failed XML lookup
            // passed straight through therefore ends as EventEnum.Unknown.
            return EventEnum.Unknown;
        }


        /// <summary>
        /// Gets the specific process event to work based on the xml read
        /// </summary>
        /// <param name="xmlEvent">XML of event</param>
        /// <returns>Generate the processor of events based on</returns>
        public static ProcessorEnum GetSpecificEventProcessType(String xmlEvent)
        {
            // The event type code comes from the XML through GetTpEvento and is compared as a
            // string. The returned value must equal a case label exactly, character for character,
            // to match.
            string tpEvento = GetTpEvento(xmlEvent);
            // If tpEvento is null or matches no case, the switch falls through to Empty. Every
            // case returns at once, so the order of cases has no effect.
            switch (tpEvento)
            {
                // This first run of codes produces only NFe process types.
                case "110110":
                    return ProcessorEnum.NFeCCe;
                case "110111":
                    return ProcessorEnum.NFeCancelEvent;
                case "210200":
                    return ProcessorEnum.NFeOperationConfirmEvent;
                case "210210":
                    return ProcessorEnum.NFeOperationKnowledgeEvent;
                // Code 210220 gives NFeOperationUnknownEvent, and 210240 gives
                // NFeOperationNotConfirmedEvent. GetEventTypeByProcessType then turns these into
                // NFeOperationNotConfirmed and NFeOperationUnknown respectively.
                case "210220":
                    return ProcessorEnum.NFeOperationUnknownEvent;
                case "210240":
                    return ProcessorEnum.NFeOperationNotConfirmedEvent;
                // The process types for delivery receipt, interested player and NFe insuccess
                // convert to event types in GetEventTypeByProcessType, but the forward method has
                // no case for those event types.
                case "110130":
                    return ProcessorEnum.NFeDeliveryReceiptEvent;
                case "110131":
                    return ProcessorEnum.NFeCancelOfDeliveryReceiptEvent;
                case "110140":
                    return ProcessorEnum.NFeEPECEvent;
                case "110150":
                    return ProcessorEnum.NFeInterestedPlayer;
                case "110192":
                    return ProcessorEnum.NFeInsuccessEvent;
                case "110193":
                    return ProcessorEnum.NFeCancelInsuccessEvent;
                // One code serves both document types, so the choice is made by a case-sensitive
                // substring search for chCTe over the whole XML text. If that text appears
                // anywhere, for example as an element name, the CTe process type is returned;
                // otherwise the NFe one is.
                case "110300":
                    {
                        if (xmlEvent.Contains("chCTe"))
                            return ProcessorEnum.CTePaymentLinkEvent;
                        else
                            return ProcessorEnum.NFePaymentLinkEvent;
                    }
                case "110750":
                    return ProcessorEnum.NFeFinancialConciliationEvent;
                case "110751":
                    return ProcessorEnum.NFeCancelFinancialConciliationEvent;
                // In the request codes 111500 to 111503, the last digit picks the variant: 0 is
                // first-time request, 1 is second-time request, 2 cancels the first, and 3 cancels
                // the second.
                case "111500":
                    return ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent;
                case "111501":
                    return ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent;
                case "111502":
                    return ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent;
                case "111503":
                    return ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent;
                // The response codes 411500 to 411503 use the same last-digit scheme as the
                // request codes, applied to responses.
                case "411500":
                    return ProcessorEnum.NFeResponseOfRequestOfExtensionFirstTimeEvent;
                case "411501":
                    return ProcessorEnum.NFeResponseOfRequestOfExtensionSecondTimeEvent;
                case "411502":
                    return ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTimeEvent;
                case "411503":
                    return ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTimeEvent;
                case "610110":
                    return ProcessorEnum.CTeServiceDeliveryInDisagreementEvent;
                case "610111":
                    return ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent;
                // The CTe insuccess codes differ from the NFe codes 110192 and 110193 only in the
                // last digit, yet they select processors for a different document type.
                case "110190":
                    return ProcessorEnum.CTeInsuccessEvent;
                case "110191":
                    return ProcessorEnum.CTeCancelInsuccessEvent;
                // Unlike 110300, this code makes no chCTe check, so it always yields the CTe
                // cancellation of payment link.
                case "110301":
                    return ProcessorEnum.CTeCancelPaymentLinkEvent;
                case "700700":
                    return ProcessorEnum.NFeCheckout;
                case "700710":
                    return ProcessorEnum.NFeCancCheckout;
                case "110001":
                    return ProcessorEnum.NFeGenericCancellationEvent;
                // From here on, each code maps to an NFe process type that also has reverse and
                // forward cases. For example, 211130 gives NFeItemImmobilizationEvent, then
                // EventEnum.NFeItemImmobilization, then NFeItemImmobilizationEvent again.
                case "112110":
                    return ProcessorEnum.NFeEffectivePaymentEvent;
                case "112120":
                    return ProcessorEnum.NFeImportALCZFMEvent;
                case "112130":
                    return ProcessorEnum.NFeLossOrTheftBySupplierEvent;
                case "112140":
                    return ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent;
                case "211110":
                    return ProcessorEnum.NFePresumedCreditAppropriationEvent;
                case "211124":
                    return ProcessorEnum.NFeLossOrTheftByAcquirerEvent;
                case "211128":
                    return ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent;
                case "211130":
                    return ProcessorEnum.NFeItemImmobilizationEvent;
                case "211140":
                    return ProcessorEnum.NFeFuelCreditAppropriationEvent;
                case "211150":
                    return ProcessorEnum.NFeDependentActivityCreditAppropriationEvent;
                case "212110":
                    return ProcessorEnum.NFeIBSTransferEvent;
                case "212120":
                    return ProcessorEnum.NFeCBSTransferEvent;
                // This code sits at the end out of numeric order, which has no effect because
                // cases are matched by exact value.
                case "112150":
                    return ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent;
            }
            // Unrecognized codes, including any for MDFe and for CTe CCe, cancellation, multimodal
            // or delivery receipt, give Empty. Passing Empty to GetEventTypeByProcessType yields
            // EventEnum.Unknown.
            return ProcessorEnum.Empty;
        }

        #endregion public methods

    }
}
