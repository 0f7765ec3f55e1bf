/*
 * Translates between event type enums, processor types and the six-digit tpEvento codes, and reads
 * event XML strings for their tpEvento, sequence number, dates and Id. Code-to-enum lookups go
 * through one of three tables (NFe, CTe or MDFe), picked by the runtime type of the job object,
 * because the same code maps to different members per table. GetTpEvento is the entry point for
 * raw XML: the processor-type, event-type and dispatch helpers all call it first and then switch
 * on its string. Every XML reader catches all exceptions and returns a fallback (0, false, empty,
 * Unknown or DateTime.Now) instead of throwing. None of the methods keep any state between calls.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;
using Oblato.Parser;

namespace JalvaTec.eForms.Services.Business.Events
{
    public static partial class EventsHelper
    {
        /// <summary>
        /// Forward lookup from an event enum to its tpEvento string, e.g. NFeCanc gives "110111".
        /// This table and GetEventTypeByTpEventoCode do not list the same members, so a round trip
        /// only holds for codes present in both: NFeInterestedPlayer gives "110150" here, but
        /// "110150" comes back as Unknown in the reverse lookup.
        /// </summary>
        public static string GetEventCodeByEventType(EventEnum enumType)
        {
            switch (enumType)
            {
                case EventEnum.NFeCCe:
                    return "110110";
                case EventEnum.NFeCanc:
                    return "110111";
                case EventEnum.NFeOperationConfirm:
                    return "210200";
                case EventEnum.NFeOperationKnowledge:
                    return "210210";
                case EventEnum.NFeOperationUnknown:
                    return "210220";
                case EventEnum.NFeOperationNotConfirmed:
                    return "210240";
                case EventEnum.NFeEPEC:
                    return "110140";
                case EventEnum.NFeInterestedPlayer:
                    return "110150";
                case EventEnum.NFeRequestOfExtensionFirstTime:
                    return "111500";
                case EventEnum.NFeRequestOfExtensionSecondTime:
                    return "111501";
                case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                    return "111502";
                case EventEnum.NFeCancelOfRequestOfExtensionSecondTime:
                    return "111503";
                case EventEnum.NFeResponseOfRequestOfExtensionFirstTime:
                    return "411500";
                case EventEnum.NFeResponseOfRequestOfExtensionSecondTime:
                    return "411501";
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime:
                    return "411502";
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime:
                    return "411503";
                case EventEnum.NFeFinancialConciliation:
                    return "110750";
                case EventEnum.NFeCancelFinancialConciliation:
                    return "110751";
                case EventEnum.NFeEffectivePayment:
                    return "112110";
                case EventEnum.NFeIBSTransfer:
                    return "212110";
                case EventEnum.NFeCBSTransfer:
                    return "212120";

                // NFeGenericCancellationEvent and CTePaymentLink are the only mappings here
                // outside the 11xxxx/21xxxx/41xxxx NFe code ranges used above.
                case EventEnum.NFeGenericCancellationEvent:
                    return "110001";
                case EventEnum.NFeImportALCZFM:
                    return "112120";
                case EventEnum.NFeItemImmobilization:
                return "211130";
                case EventEnum.NFeNoSupplyWithAdvancePayment:
                    return "112140";
                case EventEnum.NFeLossOrTheftEventBySupplier:
                    return "112130";
                case EventEnum.NFeUpdateEstimatedDeliveryDate:
                    return "112150";
                case EventEnum.CTePaymentLink: 
                    return "110300";
                // Any member not listed, such as NFeDeliveryReceipt, yields an empty string rather
                // than an exception, so callers must test for empty before building an Id or a
                // request.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps a CTe event XML to the processor that handles it by reading its tpEvento through
        /// GetTpEvento. A string holding "&lt;regSaida" or "&lt;infCanc" gets a fixed code from
        /// GetTpEvento that matches no case here, so it lands on Empty, as does unparsable XML.
        /// </summary>
        public static ProcessorEnum GetSpecificCTeEventProcessType(string xmlEvent)
        {
            var tpEvento = GetTpEvento(xmlEvent);

            switch (tpEvento)
            {
                case "110110":
                    return ProcessorEnum.CTeCCeEvent;
                case "110111":
                    return ProcessorEnum.CTeCancEvent;
                case "110160":
                    return ProcessorEnum.CTeMultimodalEvent;
                case "610110":
                    return ProcessorEnum.CTeServiceDeliveryInDisagreementEvent;
                case "610111":
                    return ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent;
                case "110180":
                    return ProcessorEnum.CTeDeliveryReceiptEvent;
                case "110181":
                    return ProcessorEnum.CTeCancDeliveryReceiptEvent;
                case "110190":
                    return ProcessorEnum.CTeInsuccessEvent;
                case "110191":
                    return ProcessorEnum.CTeCancelInsuccessEvent;
                case "110300":
                    return ProcessorEnum.CTePaymentLinkEvent;
                case "110301":
                    return ProcessorEnum.CTeCancelPaymentLinkEvent;                
                // Empty is also returned for codes that only the event-type lookup knows, such as
                // "110113" or "310610".
                default:
                    return ProcessorEnum.Empty;
            }
        }

        /// <summary>
        /// Same approach as the CTe variant, but with the MDFe code set; "110111" here means
        /// MDFeCancelEvent while the CTe variant reads it as CTeCancEvent, so the caller has to
        /// know the document kind before choosing which method to call.
        /// </summary>
        public static ProcessorEnum GetMDFeSpecificEventProcessType(string xmlEvent)
        {
            var tpEvento = GetTpEvento(xmlEvent);

            switch (tpEvento)
            {
                case "110111":
                    return ProcessorEnum.MDFeCancelEvent;
                // Both closing codes share one processor, while GetMDFeEventTypeByTpEventoCode
                // keeps them apart as MDFeClosing and MDFeClosingFisco.
                case "110112":
                case "310112":
                    return ProcessorEnum.MDFeCloseEvent;
                case "110114":
                    return ProcessorEnum.MDFeConductorInclusionEvent;
                case "110115":
                    return ProcessorEnum.MDFeDFeInclusionEvent;
                case "110116":
                    return ProcessorEnum.MDFeTransportPaymentEvent;
                case "110117":
                    return ProcessorEnum.MDFeOperationConfirmEvent;
                case "110118":
                    return ProcessorEnum.MDFePaymentAlterationEvent;
                default:
                    return ProcessorEnum.Empty;
            }
        }

        /// <summary>
        /// Goes from a processor type to an event enum through GetEventTypeByProcessType, then
        /// reads the code from that member's EventType attribute via the overload below, not from
        /// the switch in GetEventCodeByEventType.
        /// </summary>
        public static string GetTpEventoCode(ProcessorEnum eventProcessType)
        {
            return GetTpEventoCode(GetEventTypeByProcessType(eventProcessType));
        }

        /// <summary>The tpEvento code of the member's EventType attribute; empty when it has none.</summary>
        public static string GetTpEventoCode(this EventEnum tpEvent)
        {
            // Enum.ToString gives the member name for a defined value, so reflection can find the
            // matching field; an undefined numeric value gives digits, GetField returns null and
            // the method falls through to an empty string.
            var field = typeof(EventEnum).GetField(tpEvent.ToString());
            // Inherited attributes are not searched; the cast is valid because GetCustomAttributes
            // with a type argument returns an array of that attribute type.
            var attributes = field == null ? null : (EventTypeAttribute[])field.GetCustomAttributes(typeof(EventTypeAttribute), false);
            // Only the first EventType attribute counts if several are present.
            return attributes != null && attributes.Length > 0 ? attributes[0].Code : string.Empty;
        }

        /// <summary>
        /// Convenience overload that passes a fresh TorrelioNfeJobVO, so the table is chosen by
        /// that object's runtime type in the overload below.
        /// </summary>
        public static EventEnum GetEventTypeByTpEventoCode(string tpEvento)
        {
            return GetEventTypeByTpEventoCode(tpEvento, new TorrelioNfeJobVO());
        }

        /// <summary>
        /// Picks the lookup table by job type: a CTe job and an MDFe job each get their own table,
        /// anything else uses the NFe switch below. Example: "110111" returns CTeCanc for a
        /// TorrelioCteJobVO, MDFeCancel for a TorrelioMDFeJobVO, and NFeCanc otherwise.
        /// </summary>
        public static EventEnum GetEventTypeByTpEventoCode(string tpEvento, TorrelioJobVO job)
        {
            // The type tests must come before the switch; otherwise a CTe or MDFe code that is
            // also listed below would resolve to its NFe-table member.
            if (job is TorrelioCteJobVO)
                return GetCTeEventTypeByTpEventoCode(tpEvento);
            
            if (job is TorrelioMDFeJobVO)
                return GetMDFeEventTypeByTpEventoCode(tpEvento);

            // This table is broader than the NFe-only codes: it also resolves some MDFe closing
            // and inclusion codes, CTe pass records and the 61xxxx pass-record and authorization
            // codes.
            switch (tpEvento)
            {
                case "110110":
                    return EventEnum.NFeCCe;
                case "110111":
                    return EventEnum.NFeCanc;
                case "110130":
                    return EventEnum.NFeDeliveryReceipt;
                case "110131":
                    return EventEnum.NFeCancDeliveryReceipt;
                case "110192":
                    return EventEnum.NFeInsuccess;
                case "110193":
                    return EventEnum.NFeCancelInsuccess;
                case "210200":
                    return EventEnum.NFeOperationConfirm;
                case "210210":
                    return EventEnum.NFeOperationKnowledge;
                case "210220":
                    return EventEnum.NFeOperationUnknown;
                case "210240":
                    return EventEnum.NFeOperationNotConfirmed;
                case "110001":
                    return EventEnum.NFeGenericCancellationEvent;
                case "112110":
                    return EventEnum.NFeEffectivePayment;
                case "112140":
                    return EventEnum.NFeNoSupplyWithAdvancePayment;
                case "211110":
                    return EventEnum.NFePresumedCreditAppropriation;
                case "211124":
                    return EventEnum.NFeLossOrTheftEventByAcquirer;
                case "211128":
                    return EventEnum.NFeDebitAcceptanceByCreditNote;
                case "211130":
                    return EventEnum.NFeItemImmobilization;
                case "211140":
                    return EventEnum.NFeFuelCreditAppropriation;
                case "211150":
                    return EventEnum.NFeDependentActivityCreditAppropriation;
                case "212110":
                    return EventEnum.NFeIBSTransfer;
                case "212120":
                    return EventEnum.NFeCBSTransfer;
                case "412120":
                    return EventEnum.NFeIBSTransferFisco;
                case "412130":
                    return EventEnum.NFeCBSTransferFisco;
                case "112120":
                    return EventEnum.NFeImportALCZFM;
                case "112130":
                    return EventEnum.NFeLossOrTheftEventBySupplier;
                case "112150":
                    return EventEnum.NFeUpdateEstimatedDeliveryDate;
                // These MDFe members are reachable here even without an MDFe job, so an NFe-side
                // caller receiving "110112" gets MDFeClosing rather than Unknown.
                case "110112":
                    return EventEnum.MDFeClosing;
                case "310112":
                    return EventEnum.MDFeClosingFisco;
                case "110114":
                    return EventEnum.MDFeConductorInclusion;
                case "110115":
                    return EventEnum.MDFeDFeInclusion;
                case "110140":
                    return EventEnum.NFeEPEC;
                case "111500":
                    return EventEnum.NFeRequestOfExtensionFirstTime;
                case "111501":
                    return EventEnum.NFeRequestOfExtensionSecondTime;
                case "111502":
                    return EventEnum.NFeCancelOfRequestOfExtensionFirstTime;
                case "111503":
                    return EventEnum.NFeCancelOfRequestOfExtensionSecondTime;
                case "110750":
                    return EventEnum.NFeFinancialConciliation;
                case "110751":
                    return EventEnum.NFeCancelFinancialConciliation;
                // "310620" and "510620" map to CTe members here and in the CTe table, so their
                // result does not depend on the job type for NFe and CTe jobs.
                case "310620":
                    return EventEnum.CTePassRecord;
                case "411500":
                    return EventEnum.NFeResponseOfRequestOfExtensionFirstTime;
                case "411501":
                    return EventEnum.NFeResponseOfRequestOfExtensionSecondTime;
                case "411502":
                    return EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime;
                case "411503":
                    return EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime;
                case "510620":
                    return EventEnum.CTeAutomaticPassRecord;
                case "610500":
                    return EventEnum.NFePassRecord;
                case "610501":
                    return EventEnum.NFePassRecordCancel;
                case "610510":
                    return EventEnum.NFePassRecordMDFe;
                case "610514":
                    return EventEnum.NFePassRecordMDFeWithCTe;
                case "610515":
                    return EventEnum.NFeCancPassRecordMDFeWithCTe;
                case "610550":
                    return EventEnum.NFePassRecordBRID;
                case "610552":
                    return EventEnum.NFeAutomaticPassRecordMDFe;
                case "610554":
                    return EventEnum.NFeAutomaticPassRecordMDFeWithCTe;
                case "610600":
                    return EventEnum.NFeCTeAuthorization;
                case "610601":
                    return EventEnum.NFeCTeCanc;
                case "610610":
                    return EventEnum.NFeMDFeAuthorization;
                case "610611":
                    return EventEnum.NFeMDFeCanc;
                case "610614":
                    return EventEnum.NFeMDFeAuthorizationWithCTe;
                case "610615":
                    return EventEnum.NFeCancMDFeAuthorizationWithCTe;
                case "790700":
                    return EventEnum.NFeAverbationForExport;
                case "990900":
                    return EventEnum.NFeSuframaSurvey;
                case "990910":
                    return EventEnum.NFeSuframaInternalization;
                case "110300":
                    return EventEnum.CTePaymentLink;
                // Unknown covers both unrecognized codes and the empty string, and also the fixed
                // codes GetTpEvento returns for regSaida and infCanc XML.
                default:
                    return EventEnum.Unknown;
            }
        }

        /// <summary>
        /// CTe-specific table, reached through GetEventTypeByTpEventoCode when the job is a
        /// TorrelioCteJobVO or when called directly.
        /// </summary>
        public static EventEnum GetCTeEventTypeByTpEventoCode(string tpEvento)
        {
            switch (tpEvento)
            {
                case "110110":
                    return EventEnum.CTeCCe;
                case "110111":
                    return EventEnum.CTeCanc;
                case "110113":
                    return EventEnum.CTeEPEC;
                case "110160":
                    return EventEnum.CTeMultimodal;
                case "110170":
                    return EventEnum.CTeGTV;
                case "110180":
                    return EventEnum.CTeDeliveryReceipt;
                case "110181":
                    return EventEnum.CTeCancDeliveryReceipt;
                case "310610":
                    return EventEnum.CTeAuthorizedMDFe;
                case "310611":
                    return EventEnum.CTeCanceledMDFe;
                case "310620":
                    return EventEnum.CTePassRecord;
                case "510620":
                    return EventEnum.CTeAutomaticPassRecord;
                case "610110":
                    return EventEnum.CTeServiceDeliveryInDisagreement;
                case "610111":
                    return EventEnum.CTeCancelServiceDeliveryInDisagreement;
                case "110190":
                    return EventEnum.CTeInsuccess;
                case "110191":
                    return EventEnum.CTeCancelInsuccess;
                case "110300":
                    return EventEnum.CTePaymentLink;
                case "110301":
                    return EventEnum.CTeCancelPaymentLink;
                default:
                    return EventEnum.Unknown;
            }
        }

        /// <summary>
        /// MDFe-specific table; it lists fewer codes than the MDFe members resolvable from the NFe
        /// table plus the transport payment, operation confirm and payment alteration codes.
        /// </summary>
        public static EventEnum GetMDFeEventTypeByTpEventoCode(string tpEvento)
        {
            switch (tpEvento)
            {
                case "110111":
                    return EventEnum.MDFeCancel;
                case "110112":
                    return EventEnum.MDFeClosing;
                case "110114":
                    return EventEnum.MDFeConductorInclusion;
                case "110115":
                    return EventEnum.MDFeDFeInclusion;
                case "110116":
                    return EventEnum.MDFeTransportPayment;
                case "110117":
                    return EventEnum.MDFeOperationConfirm;
                case "110118":
                    return EventEnum.MDFePaymentAlteration;
                case "310112":
                    return EventEnum.MDFeClosingFisco;
                // A CTe pass record is also accepted from an MDFe job.
                case "310620":
                    return EventEnum.CTePassRecord;
                default:
                    return EventEnum.Unknown;
            }
        }

        /// <summary>
        /// Tells whether a processor type belongs to the event family by handing IsEqualsAny the
        /// fixed list below. A processor type returned by the two XML-based lookups above is only
        /// treated as an event here if it is also in this list.
        /// </summary>
        public static bool IsEventProcessType(this ProcessorEnum processType)
        {
              // The array is rebuilt on each call.
              return processType.IsEqualsAny(new ProcessorEnum[] {  ProcessorEnum.NFeCCe,
                  ProcessorEnum.NFeDeliveryReceiptEvent,
                  ProcessorEnum.NFeCancelOfDeliveryReceiptEvent, 
                  ProcessorEnum.NFeCancelEvent,
                  ProcessorEnum.NFeOperationConfirmEvent, 
                  ProcessorEnum.NFeOperationKnowledgeEvent,
                  ProcessorEnum.NFeOperationNotConfirmedEvent,
                  ProcessorEnum.NFeOperationUnknownEvent,
                  ProcessorEnum.NFeCheckout,
                  ProcessorEnum.NFeCancCheckout,
                  ProcessorEnum.NFePaymentLinkEvent,
                  ProcessorEnum.MDFeCancelEvent,
                  ProcessorEnum.MDFeCloseEvent,
                  ProcessorEnum.CTeCCeEvent,
                  ProcessorEnum.CTeCancEvent,
                  ProcessorEnum.CTeMultimodalEvent,
                  ProcessorEnum.CTeDeliveryReceiptEvent,
                  ProcessorEnum.CTeCancDeliveryReceiptEvent,
                  ProcessorEnum.CTeInsuccessEvent,
                  ProcessorEnum.CTeCancelInsuccessEvent,
                  ProcessorEnum.MDFeConductorInclusionEvent,
                  ProcessorEnum.MDFeDFeInclusionEvent,
                  ProcessorEnum.MDFeTransportPaymentEvent,
                  ProcessorEnum.NFeEPECEvent,
                  ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent,
                  ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent,
                  ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent,
                  ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent,
                  ProcessorEnum.NFeResponseOfRequestOfExtensionFirstTimeEvent,
                  ProcessorEnum.NFeResponseOfRequestOfExtensionSecondTimeEvent,
                  ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTimeEvent,
                  ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTimeEvent,
                  ProcessorEnum.CTeServiceDeliveryInDisagreementEvent,
                  ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent,
                  ProcessorEnum.NFeInterestedPlayer,
                  ProcessorEnum.MDFeOperationConfirmEvent,
                  ProcessorEnum.MDFePaymentAlterationEvent,
                  ProcessorEnum.NFeFinancialConciliationEvent,
                  ProcessorEnum.NFeCancelFinancialConciliationEvent,
                  ProcessorEnum.NFeInsuccessEvent,
                  ProcessorEnum.NFeCancelInsuccessEvent,
                  ProcessorEnum.NFeGenericCancellationEvent,
                  ProcessorEnum.NFeEffectivePaymentEvent,
                  ProcessorEnum.NFeImportALCZFMEvent,
                  ProcessorEnum.NFeLossOrTheftBySupplierEvent,
                  ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent,
                  ProcessorEnum.NFePresumedCreditAppropriationEvent,
                  ProcessorEnum.NFeLossOrTheftByAcquirerEvent,
                  ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent,
                  ProcessorEnum.NFeItemImmobilizationEvent,
                  ProcessorEnum.NFeFuelCreditAppropriationEvent,
                  ProcessorEnum.NFeDependentActivityCreditAppropriationEvent,
                  ProcessorEnum.NFeIBSTransferEvent,
                  ProcessorEnum.NFeCBSTransferEvent,
                  ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent,
                  ProcessorEnum.CTePaymentLinkEvent,
                  ProcessorEnum.CTeCancelPaymentLinkEvent
                  });
        }
        
        /// <summary>
        /// Reads the event's sequence number as a short, taking it from nSeqRegSaida when the XML
        /// contains a regSaida element and from nSeqEvento otherwise.
        /// </summary>
        public static short GetEventSequentialNumber(string xmlEvent)
        {
            try
            {
                // A plain substring check runs before any XML parsing, so the match is on the text
                // "<regSaida" wherever it appears in the string.
                if (xmlEvent.IndexOf("<regSaida") > -1)
                {
                    return Convert.ToInt16(new XmlManipulation().TagSeek(xmlEvent, "nSeqRegSaida"));
                }

                // Convert.ToInt16 throws FormatException for non-numeric text and
                // OverflowException for values above 32767; both land in the catch.
                return Convert.ToInt16(new XmlManipulation().TagSeek(xmlEvent, "nSeqEvento"));
            }
            catch
            {
                // Zero covers every failure, including a null xmlEvent, so callers cannot tell a
                // missing sequence from a parse error.
                return 0;
            }
        }

        /// <summary>
        /// Returns the dhEvento value as a DateTime, clamped so it is never earlier than
        /// 1900-01-01, and falls back to the current local time on any failure.
        /// </summary>
        public static DateTime GetEventDate(string xmlEvent)
        {
            try
            {
                DateTime eventDate;

                // Only the first 19 characters are kept, i.e. date and time to whole seconds, so
                // any fraction or UTC offset written after them is dropped and the time is taken
                // as written. A value shorter than 19 characters makes Substring throw and ends in
                // the DateTime.Now fallback.
                string dhEvento = new XmlManipulation().TagSeek(xmlEvent, "dhEvento").Substring(0, 19);
                // The pt-BR culture is passed explicitly so parsing does not depend on the
                // server's culture settings.
                eventDate = Convert.ToDateTime(dhEvento, CultureInfo.GetCultureInfo("pt-BR"));

                // The lower bound and the replacement value are written in different layouts but
                // both parse, under pt-BR, to the same first day of 1900 at midnight.
                if (eventDate < Convert.ToDateTime("01-01-1900 00:00:00", CultureInfo.GetCultureInfo("pt-BR")))
                    eventDate = Convert.ToDateTime("1900-01-01 00:00:00", CultureInfo.GetCultureInfo("pt-BR"));

                return eventDate;
            }
            catch
            {
                // A missing or malformed dhEvento silently becomes the current time, which may be
                // indistinguishable from a genuine value for the caller.
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Reads the registration timestamp from a return XML: dtHrRegSaida for regSaida documents,
        /// dhRegEvento otherwise, with DateTime.Now on any failure.
        /// </summary>
        public static DateTime GetDHRegEvento(string xmlRetEvent)
        {
            try
            {
                var dhEvent = string.Empty;

                // As in GetEventDate, the value is cut to its first 19 characters, and a shorter
                // value throws into the catch.
                if (xmlRetEvent.IndexOf("<regSaida") > -1)
                    dhEvent = new XmlManipulation().TagSeek(xmlRetEvent, "dtHrRegSaida").Substring(0, 19);
                else
                    dhEvent = new XmlManipulation().TagSeek(xmlRetEvent, "dhRegEvento").Substring(0, 19);

                // Unlike GetEventDate, no culture is passed here, so parsing uses the current
                // thread culture and there is no lower clamp.
                return Convert.ToDateTime(dhEvent);
            }
            catch
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Checks that the event's Id attribute matches what the other fields imply, returning
        /// false on any exception.
        /// </summary>
        public static bool IsValidNFeEventID(string xmlEvent)
        {
            try
            {
                var parser = new XmlManipulation();
                var idEvent = string.Empty;

                // The chNFe value is read once and reused by all three branches below.
                var event_chNFe = parser.TagSeek(xmlEvent, "chNFe");

                // For regSaida and infCanc documents the rule is simpler: the element's Id must
                // equal the chNFe text exactly, with no prefix or sequence.
                if (xmlEvent.IndexOf("<regSaida") > - 1)
                {
                    idEvent = parser.TagSeekAttribute(xmlEvent, "regSaida", "Id");
                    return event_chNFe == idEvent;
                }
                
                // regSaida is checked first, so a string containing both markers is validated
                // against the regSaida Id.
                if (xmlEvent.IndexOf("<infCanc") > -1)
                {
                    idEvent = parser.TagSeekAttribute(xmlEvent, "infCanc", "Id");
                    return event_chNFe == idEvent;
                }

                idEvent = parser.TagSeekAttribute(xmlEvent, "infEvento", "Id");
                var event_tpEvento = parser.TagSeek(xmlEvent, "tpEvento");
                var event_nSeqEvento = parser.TagSeek(xmlEvent, "nSeqEvento");

                // Builds "ID" + tpEvento + chNFe + sequence padded to two digits, e.g. tpEvento
                // "110110" with sequence "1" gives "ID110110" + key + "01". PadLeft never
                // truncates, so a three-digit sequence is kept whole and only matches an Id that
                // also carries three digits.
                var validEventID = string.Format("ID{0}{1}{2}", event_tpEvento, event_chNFe,
                                                 event_nSeqEvento.PadLeft(2, '0'));

                return idEvent == validEventID;
            }
            catch
            {
                // Any exception, including a null xmlEvent, counts as an invalid Id.
                return false;
            }
        }

        /// <summary>
        /// Same Id rule as the NFe check, but using chMDFe and taking the sequence width from the
        /// Id being checked.
        /// </summary>
        public static bool IsValidMDFeEventID(string xmlEvent)
        {
            try
            {
                var parser = new XmlManipulation();
                var idEvent = string.Empty;

                idEvent = parser.TagSeekAttribute(xmlEvent, "infEvento", "Id");
                var event_tpEvento = parser.TagSeek(xmlEvent, "tpEvento");
                var event_chMDFe = parser.TagSeek(xmlEvent, "chMDFe");
                var event_nSeqEvento = parser.TagSeek(xmlEvent, "nSeqEvento");
                // Substring(52) is whatever follows the first 52 characters of the Id; with "ID",
                // a six-digit tpEvento and a 44-character key in front, that is the sequence part.
                // Exactly three characters there means three-digit padding; any other length uses
                // two. An Id shorter than 52 characters makes Substring throw and the method
                // returns false.
                int seqDigits = idEvent.Substring(52).Length == 3 ? 3 : 2;
                // Example: an Id ending in "001" gives seqDigits 3, so nSeqEvento "1" becomes
                // "001" and the comparison can succeed.
                var validEventID = string.Format("ID{0}{1}{2}", event_tpEvento, event_chMDFe, event_nSeqEvento.PadLeft(seqDigits, '0'));

                return idEvent == validEventID;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same Id rule again using chCTe, but the sequence width comes from the detEvento
        /// versaoEvento attribute instead of from the Id.
        /// </summary>
        public static bool IsValidCTeEventID(string xmlEvent)
        {
            try
            {
                var parser = new XmlManipulation();
                var idEvent = string.Empty;

                idEvent = parser.TagSeekAttribute(xmlEvent, "infEvento", "Id");
                var event_tpEvento = parser.TagSeek(xmlEvent, "tpEvento");
                var event_chCTe = parser.TagSeek(xmlEvent, "chCTe");
                var event_nSeqEvento = parser.TagSeek(xmlEvent, "nSeqEvento");
                // The version is compared as text, so "4.00" must match exactly; "4.0" or "4" is
                // treated like any older version.
                var versaoDetEvento = parser.TagSeekAttribute(xmlEvent, "detEvento", "versaoEvento");

                // Version "4.00" pads the sequence to three digits and every other version to two,
                // e.g. sequence "7" becomes "007" or "07".
                var validEventID = string.Format("ID{0}{1}{2}", event_tpEvento, event_chCTe,
                                                 versaoDetEvento.Equals("4.00") ? event_nSeqEvento.PadLeft(3, '0') : event_nSeqEvento.PadLeft(2, '0'));

                return idEvent == validEventID;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads tpEvento from the XML and resolves it against the table chosen by the job type, so
        /// despite its name it serves NFe and MDFe jobs too.
        /// </summary>
        public static EventEnum GeCTeEventTypeEnum(string xmlEvent, TorrelioJobVO job)
        {
            var tpEvento = GetTpEvento(xmlEvent);

            // An empty tpEvento, which GetTpEvento returns on parse failure, short-circuits to
            // Unknown without a table lookup.
            return string.IsNullOrEmpty(tpEvento) ? EventEnum.Unknown : GetEventTypeByTpEventoCode(tpEvento, job);
        }

        /// <summary>
        /// Extracts the tpEvento code that the lookups above switch on, returning fixed codes for
        /// two document kinds that have no tpEvento element.
        /// </summary>
        public static string GetTpEvento(string xmlEvent)
        {
            try
            {
                // These text checks run before XML parsing, so regSaida and infCanc documents get
                // their fixed codes even if the XML itself would not parse; regSaida wins if both
                // markers appear.
                if (xmlEvent.IndexOf("<regSaida") > -1)
                {
                    return "700700";
                }

                if (xmlEvent.IndexOf("<infCanc") > -1)
                {
                    return "700710";
                }

                // Any other string is fully parsed with XDocument.Parse, and the first tpEvento
                // element found is read through the FindElement and ValueOrDefault helpers.
                return (XDocument.Parse(xmlEvent).FindElement("tpEvento").ValueOrDefault());
            }
            catch
            {
                // Malformed XML or a null argument gives an empty string, which the lookups turn
                // into Unknown or Empty.
                return string.Empty;
            }
        }
    }
}
