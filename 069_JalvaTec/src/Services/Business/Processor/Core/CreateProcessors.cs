/*
 * Maps ProcessorEnum values to processor constructors. Each class implements ICreateProcessor with
 * two members: Key, a getter that names the job kind the factory serves, and Create, which builds
 * a new processor around the ProcessorVO it is given. No factory keeps state, so one instance can
 * serve any number of Create calls, and the ProcessorVO reaches the processor's constructor
 * unchanged. Most job kinds come as a pair of keys, a Lot key and a single key, each bound to its
 * own processor class. The processor types come from the three imported namespaces, so moving a
 * processor class to another namespace needs a matching using here.
 */
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Business.AuditorNFe;

namespace JalvaTec.Services.Business.Processor.Core
{
    // The factories ProcessorFactory.RegisterAll registers that CreateProcessor.cs lacks, in its pattern: one
    // ProcessorEnum key, one processor. The extension-request keys (first/second time, and their cancellations)
    // share NFeRequestOfExtensionEvent[Lot]Processor, whose name follows the event type of the job, and the CTe
    // "as ProcCanc" key shares EntryCTeEventIntegrationProcessor as EntryEventIntegrationAsProcCanc does.
    class CreateCTeCancelServiceDeliveryInDisagreementEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Key returns the same constant on every read. Every class in this list returns a
        /// different ProcessorEnum value, so a new factory must use a value not already returned
        /// here. Otherwise two factories would claim the same job kind.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEventLot; } }
        /// <summary>
        /// Create returns a new processor on each call, so no processor instance is shared between
        /// two jobs. processorVO is passed on with no null check here, so any rule about a null or
        /// incomplete value is up to the processor's constructor.
        /// </summary>
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new CTeCancelServiceDeliveryInDisagreementEventLotProcessor(processorVO);
        }
    }

    /// <summary>
    /// This class is the single-event half of the pair whose Lot half is the class above. The two
    /// keys and the two processor classes differ only by the Lot suffix, and nothing in either
    /// factory links them, so a change to one leaves the other untouched.
    /// </summary>
    class CreateCTeCancelServiceDeliveryInDisagreementEventProcessor : ICreateProcessor
    {
        /// <summary>
        /// This key must stay distinct from CTeCancelServiceDeliveryInDisagreementEventLot. The two
        /// keys select different processor classes, even though the event they name is the same.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new CTeCancelServiceDeliveryInDisagreementEventProcessor(processorVO);
        }
    }

    /// <summary>
    /// This pair handles the event itself. The pair above handles its cancellation. They use
    /// separate keys and separate processor classes, so a job for one never runs through the
    /// other's processor.
    /// </summary>
    class CreateCTeServiceDeliveryInDisagreementEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.CTeServiceDeliveryInDisagreementEventLot; } }
        /// <summary>
        /// Create is the whole body. No data from Key or from the class is added to processorVO
        /// before construction.
        /// </summary>
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new CTeServiceDeliveryInDisagreementEventLotProcessor(processorVO);
        }
    }

    class CreateCTeServiceDeliveryInDisagreementEventProcessor : ICreateProcessor
    {
        /// <summary>
        /// Single-event key of the pair. It maps to CTeServiceDeliveryInDisagreementEventProcessor,
        /// not to the Lot class built at the factory above.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.CTeServiceDeliveryInDisagreementEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new CTeServiceDeliveryInDisagreementEventProcessor(processorVO);
        }
    }

    /// <summary>
    /// ColdSendEvent is a separate key from EntryColdSendEvent further down. The two build
    /// different classes, ColdSendEventProcessor here and EntryColdEventSendProcessor there, so
    /// picking the wrong key runs the other processor.
    /// </summary>
    class CreateColdSendEventProcessor : ICreateProcessor
    {
        /// <summary>
        /// The key carries no Entry prefix. That alone is what separates it from the
        /// EntryColdSendEvent key.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.ColdSendEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new ColdSendEventProcessor(processorVO);
        }
    }

    /// <summary>
    /// The class name says EventIntegration while the key says IntegrationEvent. Search for this
    /// mapping by the key as spelled, since the two names do not match word for word.
    /// </summary>
    class CreateEntryCTeEventIntegrationAsProcCancProcessor : ICreateProcessor
    {
        /// <summary>
        /// The key ends in AsProcCanc, but the processor built below takes only processorVO. That
        /// suffix therefore does not reach the processor through this call.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryCTeIntegrationEventAsProcCanc; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryCTeEventIntegrationProcessor(processorVO);
        }
    }

    /// <summary>
    /// This is the first of three search factories, for the keys EntrySearchEventsCTe,
    /// EntrySearchEventsCTeOS and EntrySearchEventsNFe. Each builds its own search processor, so no
    /// search processor serves more than one of these keys.
    /// </summary>
    class CreateEntryCTeEventSearchProcessor : ICreateProcessor
    {
        /// <summary>
        /// The key puts the document type last (EntrySearchEventsCTe), while the class puts it
        /// before EventSearch.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntrySearchEventsCTe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryCTeEventSearchProcessor(processorVO);
        }
    }

    class CreateEntryCTeOSEventSearchProcessor : ICreateProcessor
    {
        /// <summary>
        /// The OS variant has its own key and processor. A CTe search job does not reach
        /// EntryCTeOSEventSearchProcessor through this factory, and a CTeOS job does not reach the
        /// CTe one.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntrySearchEventsCTeOS; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryCTeOSEventSearchProcessor(processorVO);
        }
    }

    /// <summary>
    /// The class name drops the ERP word that the key EntryERPIntegrationProcCanc carries. Look the
    /// factory up by key. EntryERPIntegrationReject, further down, is the other ERP integration key
    /// in this list.
    /// </summary>
    class CreateEntryCancIntegrationProcessor : ICreateProcessor
    {
        /// <summary>
        /// This key maps to EntryCancIntegrationProcessor, a different class from
        /// EntryCTeEventIntegrationProcessor, which the AsProcCanc key above builds.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryERPIntegrationProcCanc; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryCancIntegrationProcessor(processorVO);
        }
    }

    /// <summary>
    /// This is the first of four Entry cold-send factories, for the keys EntryColdCancSend,
    /// EntryColdSendEvent, EntryColdMDFeAuthSend and EntryColdNFeCteAuthSend. Each builds a
    /// different processor class.
    /// </summary>
    class CreateEntryColdCancSendProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryColdCancSend; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryColdCancSendProcessor(processorVO);
        }
    }

    class CreateEntryColdEventSendProcessor : ICreateProcessor
    {
        /// <summary>
        /// The key reads ColdSendEvent but the processor built is EntryColdEventSendProcessor, with
        /// the words in another order.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryColdSendEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryColdEventSendProcessor(processorVO);
        }
    }

    class CreateEntryColdMDFeAuthSendProcessor : ICreateProcessor
    {
        /// <summary>
        /// MDFe authorisation sends have their own key. NFe and CTe authorisation sends share the
        /// single key at the next factory.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryColdMDFeAuthSend; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryColdMDFeAuthSendProcessor(processorVO);
        }
    }

    class CreateEntryColdNFeCTeAuthSendProcessor : ICreateProcessor
    {
        /// <summary>
        /// The key is spelled with a lower-case e in Cte, unlike the CTe in the class name. C#
        /// identifiers are case-sensitive, so the key must be written exactly as it stands here.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryColdNFeCteAuthSend; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            // One processor class serves both document types named in this key. Any split by type
            // has to happen inside EntryColdNFeCTeAuthSendProcessor, using only processorVO.
            return new EntryColdNFeCTeAuthSendProcessor(processorVO);
        }
    }

    /// <summary>
    /// This is the first of three ADe factories, for the keys EntryConsultADe, EntryReturnADe and
    /// EntrySendADe. Each maps to its own processor.
    /// </summary>
    class CreateEntryConsultADeProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryConsultADe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryConsultADeProcessor(processorVO);
        }
    }

    class CreateEntryFormsNFeSendProcessor : ICreateProcessor
    {
        /// <summary>
        /// This key has no Lot or single counterpart in this list. It maps to
        /// EntryFormsNFeSendProcessor alone.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryFormsNFeSend; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryFormsNFeSendProcessor(processorVO);
        }
    }

    class CreateEntryNFeEventSearchProcessor : ICreateProcessor
    {
        /// <summary>
        /// This is the NFe member of the search trio started by the EntrySearchEventsCTe factory
        /// above.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntrySearchEventsNFe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryNFeEventSearchProcessor(processorVO);
        }
    }

    /// <summary>
    /// This is the first of six Entry Proc receive factories, for the keys EntryProcCTeOS,
    /// EntryProcCTe, EntryProcCTeSimp, EntryProcCancCTe, EntryProcCancNFe and EntryProcNFe. Each
    /// has its own receive processor, so adding a document variant needs its own key and factory.
    /// </summary>
    class CreateEntryProcCTeOSReceiveProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryProcCTeOS; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryProcCTeOSReceiveProcessor(processorVO);
        }
    }

    class CreateEntryProcCTeReceiveProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryProcCTe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryProcCTeReceiveProcessor(processorVO);
        }
    }

    class CreateEntryProcCTeSimpReceiveProcessor : ICreateProcessor
    {
        /// <summary>
        /// The Simp variant of CTe has a key and processor separate from EntryProcCTe. A job under
        /// one key is never built as the other's processor.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryProcCTeSimp; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryProcCTeSimpReceiveProcessor(processorVO);
        }
    }

    class CreateEntryProcCancCTeReceiveProcessor : ICreateProcessor
    {
        /// <summary>
        /// The cancellation receive for CTe is keyed apart from the CTe receive itself, and the
        /// same split holds for NFe in the next two factories.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryProcCancCTe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryProcCancCTeReceiveProcessor(processorVO);
        }
    }

    class CreateEntryProcCancNFeReceiveProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryProcCancNFe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryProcCancNFeReceiveProcessor(processorVO);
        }
    }

    class CreateEntryProcNFeReceiveProcessor : ICreateProcessor
    {
        /// <summary>
        /// EntryProcNFe builds EntryProcNFeReceiveProcessor. Its cancellation, EntryProcCancNFe, is
        /// the factory just above.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryProcNFe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryProcNFeReceiveProcessor(processorVO);
        }
    }

    class CreateEntryRejectIntegrationProcessor : ICreateProcessor
    {
        /// <summary>
        /// The class name omits ERP, but the key is EntryERPIntegrationReject. It pairs by name
        /// with the EntryERPIntegrationProcCanc factory further up.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryERPIntegrationReject; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryRejectIntegrationProcessor(processorVO);
        }
    }

    class CreateEntryReturnADeProcessor : ICreateProcessor
    {
        /// <summary>
        /// This is the ADe return key of the trio that begins with EntryConsultADe.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntryReturnADe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryReturnADeProcessor(processorVO);
        }
    }

    class CreateEntrySendADeProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntrySendADe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntrySendADeProcessor(processorVO);
        }
    }

    class CreateEntrySendAuditorNFeProcessor : ICreateProcessor
    {
        /// <summary>
        /// The key ends in ProcNFe while the class does not. SendAuditorNFe, the last key in this
        /// list, is a separate key that builds SendAuditorNFeProcessor instead.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.EntrySendAuditorNFeProcNFe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntrySendAuditorNFeProcessor(processorVO);
        }
    }

    class CreateNFeBoletoProcessor : ICreateProcessor
    {
        /// <summary>
        /// The key puts Boleto before NFe, while the class puts NFe first. There is no Lot variant
        /// of this key here.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.BoletoNFe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeBoletoProcessor(processorVO);
        }
    }

    /// <summary>
    /// This is the Lot half of the CBS transfer pair. The IBS transfer pair further down has the
    /// same shape with its own two processor classes.
    /// </summary>
    class CreateNFeCBSTransferEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// The Lot key builds NFeCBSTransferEventLotProcessor, and the single key below builds
        /// NFeCBSTransferEventProcessor. Swapping them would route a batch job to the single-event
        /// processor.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCBSTransferEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCBSTransferEventLotProcessor(processorVO);
        }
    }

    class CreateNFeCBSTransferEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCBSTransferEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCBSTransferEventProcessor(processorVO);
        }
    }

    class CreateNFeCCeLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// The CCe keys have no Event word (NFeCCeLot, NFeCCe), unlike most NFe keys in this list.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCCeLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCCeLotProcessor(processorVO);
        }
    }

    class CreateNFeCCeProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCCe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCCeProcessor(processorVO);
        }
    }

    class CreateNFeCancCheckoutLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// The checkout cancellation keys use Canc, not Cancel. NFeCancCheckout and NFeCancelEvent
        /// are unrelated keys with different processors.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancCheckoutLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancCheckoutLotProcessor(processorVO);
        }
    }

    class CreateNFeCancCheckoutProcessor : ICreateProcessor
    {
        /// <summary>
        /// Single key of the checkout cancellation pair. The checkout itself is keyed NFeCheckout
        /// further down.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancCheckout; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancCheckoutProcessor(processorVO);
        }
    }

    class CreateNFeCancelEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// NFeCancelEventLot builds NFeCancelEventLotProcessor. NFeGenericCancellationEventLot,
        /// further down, is a different key with a different processor.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelEventLotProcessor(processorVO);
        }
    }

    class CreateNFeCancelEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelEventProcessor(processorVO);
        }
    }

    class CreateNFeCancelFinancialConciliationEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Cancellation of financial conciliation is its own pair. It does not reuse the
        /// NFeFinancialConciliationEvent processors built further down.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelFinancialConciliationEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelFinancialConciliationEventLotProcessor(processorVO);
        }
    }

    class CreateNFeCancelFinancialConciliationEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelFinancialConciliationEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelFinancialConciliationEventProcessor(processorVO);
        }
    }

    class CreateNFeCancelOfDeliveryReceiptEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Cancellation of the delivery receipt has its own processors. It does not share them with
        /// the NFeDeliveryReceiptEvent pair further down.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelOfDeliveryReceiptEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelOfDeliveryReceiptEventLotProcessor(processorVO);
        }
    }

    class CreateNFeCancelOfDeliveryReceiptEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelOfDeliveryReceiptEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelOfDeliveryReceiptEventProcessor(processorVO);
        }
    }

    /// <summary>
    /// The class and processor spell Insucess with one c, while the key spells
    /// NFeCancelInsuccessEventLot with two. Search by each spelling separately.
    /// </summary>
    class CreateNFeCancelOfInsucessEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelInsuccessEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelOfInsucessEventLotProcessor(processorVO);
        }
    }

    class CreateNFeCancelOfInsucessEventProcessor : ICreateProcessor
    {
        /// <summary>
        /// The single key of the cancel-of-insuccess pair. It follows the same spelling split as
        /// the Lot key above.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelInsuccessEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelOfInsucessEventProcessor(processorVO);
        }
    }

    /// <summary>
    /// The four Lot keys for extension requests and their cancellations (first and second time) all
    /// build NFeRequestOfExtensionEventLotProcessor. The four single keys all build
    /// NFeRequestOfExtensionEventProcessor.
    /// </summary>
    class CreateNFeCancelOfRequestOfExtensionFirstTimeEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            // Create hands over only processorVO, so the key that picked this factory does not
            // reach the processor through this call. Anything that tells a cancellation from a
            // request, or first time from second, has to come from processorVO.
            return new NFeRequestOfExtensionEventLotProcessor(processorVO);
        }
    }

    class CreateNFeCancelOfRequestOfExtensionFirstTimeEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            // This is the same single-event class that NFeRequestOfExtensionFirstTimeEvent builds
            // further down. Only the key differs.
            return new NFeRequestOfExtensionEventProcessor(processorVO);
        }
    }

    class CreateNFeCancelOfRequestOfExtensionSecondTimeEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            // Second-time cancellation in Lot form, mapped to the same Lot processor as the
            // first-time key two factories up.
            return new NFeRequestOfExtensionEventLotProcessor(processorVO);
        }
    }

    class CreateNFeCancelOfRequestOfExtensionSecondTimeEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeRequestOfExtensionEventProcessor(processorVO);
        }
    }

    class CreateNFeCheckoutLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// The checkout keys have no Event word. The Lot key builds NFeCheckoutLotProcessor and the
        /// single key builds NFeCheckoutProcessor.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCheckoutLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCheckoutLotProcessor(processorVO);
        }
    }

    class CreateNFeCheckoutProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCheckout; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCheckoutProcessor(processorVO);
        }
    }

    class CreateNFeDebitAcceptanceByCreditNoteEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Lot half of the debit-acceptance-by-credit-note pair. Each key of the pair builds its
        /// own processor.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeDebitAcceptanceByCreditNoteEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeDebitAcceptanceByCreditNoteEventLotProcessor(processorVO);
        }
    }

    class CreateNFeDebitAcceptanceByCreditNoteEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeDebitAcceptanceByCreditNoteEventProcessor(processorVO);
        }
    }

    class CreateNFeDeliveryReceiptEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// The delivery receipt pair. Its cancellation is keyed separately with the
        /// NFeCancelOfDeliveryReceipt prefix further up.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeDeliveryReceiptEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeDeliveryReceiptEventLotProcessor(processorVO);
        }
    }

    class CreateNFeDeliveryReceiptEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeDeliveryReceiptEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeDeliveryReceiptEventProcessor(processorVO);
        }
    }

    class CreateNFeDependentActivityCreditAppropriationEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Lot half of the dependent-activity credit appropriation pair. The fuel and presumed
        /// credit appropriations further down are separate pairs with their own processors.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeDependentActivityCreditAppropriationEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeDependentActivityCreditAppropriationEventLotProcessor(processorVO);
        }
    }

    class CreateNFeDependentActivityCreditAppropriationEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeDependentActivityCreditAppropriationEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeDependentActivityCreditAppropriationEventProcessor(processorVO);
        }
    }

    class CreateNFeEPECEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// NFeEPECEventLot and NFeEPECEvent map to two distinct processor classes, following the
        /// Lot and single pattern.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeEPECEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeEPECEventLotProcessor(processorVO);
        }
    }

    class CreateNFeEPECEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeEPECEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeEPECEventProcessor(processorVO);
        }
    }

    class CreateNFeEffectivePaymentEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Lot half of the effective payment pair. The payment link and
        /// no-supply-with-advance-payment pairs further down are keyed and built separately.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeEffectivePaymentEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeEffectivePaymentEventLotProcessor(processorVO);
        }
    }

    class CreateNFeEffectivePaymentEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeEffectivePaymentEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeEffectivePaymentEventProcessor(processorVO);
        }
    }

    class CreateNFeFinancialConciliationEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Financial conciliation itself. Its cancellation has its own pair further up.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeFinancialConciliationEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeFinancialConciliationEventLotProcessor(processorVO);
        }
    }

    class CreateNFeFinancialConciliationEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeFinancialConciliationEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeFinancialConciliationEventProcessor(processorVO);
        }
    }

    class CreateNFeFuelCreditAppropriationEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Fuel credit appropriation pair. Lot goes to the Lot processor and single to the single
        /// one.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeFuelCreditAppropriationEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeFuelCreditAppropriationEventLotProcessor(processorVO);
        }
    }

    class CreateNFeFuelCreditAppropriationEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeFuelCreditAppropriationEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeFuelCreditAppropriationEventProcessor(processorVO);
        }
    }

    class CreateNFeGenericCancellationEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Generic cancellation is a separate pair from NFeCancelEvent. Each builds its own
        /// processor class.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeGenericCancellationEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeGenericCancellationEventLotProcessor(processorVO);
        }
    }

    class CreateNFeGenericCancellationEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeGenericCancellationEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeGenericCancellationEventProcessor(processorVO);
        }
    }

    class CreateNFeIBSTransferEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// IBS transfer pair, shaped like the CBS transfer pair further up.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeIBSTransferEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeIBSTransferEventLotProcessor(processorVO);
        }
    }

    class CreateNFeIBSTransferEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeIBSTransferEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeIBSTransferEventProcessor(processorVO);
        }
    }

    class CreateNFeImportALCZFMEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// NFeImportALCZFMEventLot and NFeImportALCZFMEvent each build their own processor class,
        /// which uses the same name.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeImportALCZFMEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeImportALCZFMEventLotProcessor(processorVO);
        }
    }

    class CreateNFeImportALCZFMEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeImportALCZFMEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeImportALCZFMEventProcessor(processorVO);
        }
    }

    /// <summary>
    /// Like the cancel-of-insuccess factories, the class and processor spell Insucess while the key
    /// NFeInsuccessEventLot has two c's.
    /// </summary>
    class CreateNFeInsucessEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeInsuccessEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeInsucessEventLotProcessor(processorVO);
        }
    }

    class CreateNFeInsucessEventProcessor : ICreateProcessor
    {
        /// <summary>
        /// Single key of the insuccess pair. Its cancellation is NFeCancelInsuccessEvent further
        /// up.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeInsuccessEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeInsucessEventProcessor(processorVO);
        }
    }

    class CreateNFeInterestedPlayerEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeInterestedPlayerEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeInterestedPlayerEventLotProcessor(processorVO);
        }
    }

    /// <summary>
    /// The single key is NFeInterestedPlayer, with no Event suffix, while its Lot counterpart is
    /// NFeInterestedPlayerEventLot. The two keys are not spelled in parallel.
    /// </summary>
    class CreateNFeInterestedPlayerEventProcessor : ICreateProcessor
    {
        /// <summary>
        /// Look this factory up by NFeInterestedPlayer. The class name
        /// CreateNFeInterestedPlayerEventProcessor adds an Event word that the key lacks.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeInterestedPlayer; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeInterestedPlayerEventProcessor(processorVO);
        }
    }

    class CreateNFeItemImmobilizationEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Item immobilization pair. The Lot and single keys map one to one onto same-named
        /// processors.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeItemImmobilizationEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeItemImmobilizationEventLotProcessor(processorVO);
        }
    }

    class CreateNFeItemImmobilizationEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeItemImmobilizationEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeItemImmobilizationEventProcessor(processorVO);
        }
    }

    class CreateNFeLossOrTheftByAcquirerEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Loss or theft by acquirer is keyed apart from loss or theft by supplier in the next
        /// pair. Each has its own two processors.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeLossOrTheftByAcquirerEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeLossOrTheftByAcquirerEventLotProcessor(processorVO);
        }
    }

    class CreateNFeLossOrTheftByAcquirerEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeLossOrTheftByAcquirerEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeLossOrTheftByAcquirerEventProcessor(processorVO);
        }
    }

    class CreateNFeLossOrTheftBySupplierEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Loss or theft by supplier, Lot half. Do not confuse it with the acquirer keys just
        /// above.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeLossOrTheftBySupplierEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeLossOrTheftBySupplierEventLotProcessor(processorVO);
        }
    }

    class CreateNFeLossOrTheftBySupplierEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeLossOrTheftBySupplierEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeLossOrTheftBySupplierEventProcessor(processorVO);
        }
    }

    class CreateNFeNoSupplyWithAdvancePaymentEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// No supply with advance payment, Lot half of its pair.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeNoSupplyWithAdvancePaymentEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeNoSupplyWithAdvancePaymentEventLotProcessor(processorVO);
        }
    }

    class CreateNFeNoSupplyWithAdvancePaymentEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeNoSupplyWithAdvancePaymentEventProcessor(processorVO);
        }
    }

    class CreateNFeOperationConfirmEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// The four operation pairs (confirm, knowledge, not confirmed, unknown) each have their
        /// own Lot and single processors. None of them shares a class with another.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeOperationConfirmEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeOperationConfirmEventLotProcessor(processorVO);
        }
    }

    class CreateNFeOperationConfirmEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeOperationConfirmEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeOperationConfirmEventProcessor(processorVO);
        }
    }

    class CreateNFeOperationKnowledgeEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Operation knowledge pair. Its Lot key builds the Lot processor.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeOperationKnowledgeEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeOperationKnowledgeEventLotProcessor(processorVO);
        }
    }

    class CreateNFeOperationKnowledgeEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeOperationKnowledgeEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeOperationKnowledgeEventProcessor(processorVO);
        }
    }

    class CreateNFeOperationNotConfirmedEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Operation not confirmed is a separate key from operation confirm. The two keys differ
        /// only by the NotConfirmed part.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeOperationNotConfirmedEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeOperationNotConfirmedEventLotProcessor(processorVO);
        }
    }

    class CreateNFeOperationNotConfirmedEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeOperationNotConfirmedEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeOperationNotConfirmedEventProcessor(processorVO);
        }
    }

    class CreateNFeOperationUnknownEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Operation unknown pair. It is the last of the four operation pairs in this list.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeOperationUnknownEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeOperationUnknownEventLotProcessor(processorVO);
        }
    }

    class CreateNFeOperationUnknownEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeOperationUnknownEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeOperationUnknownEventProcessor(processorVO);
        }
    }

    class CreateNFePaymentLinkEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Payment link pair. It is separate from the effective payment pair further up.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFePaymentLinkEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFePaymentLinkEventLotProcessor(processorVO);
        }
    }

    class CreateNFePaymentLinkEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFePaymentLinkEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFePaymentLinkEventProcessor(processorVO);
        }
    }

    class CreateNFePresumedCreditAppropriationEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Presumed credit appropriation pair. It is the third credit appropriation pair in this
        /// list, beside dependent activity and fuel.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFePresumedCreditAppropriationEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFePresumedCreditAppropriationEventLotProcessor(processorVO);
        }
    }

    class CreateNFePresumedCreditAppropriationEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFePresumedCreditAppropriationEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFePresumedCreditAppropriationEventProcessor(processorVO);
        }
    }

    class CreateNFeRequestOfExtensionFirstTimeEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// This factory builds the same shared Lot class as the cancellation keys further up. Only
        /// the key ties this factory to a first-time request.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeRequestOfExtensionFirstTimeEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeRequestOfExtensionEventLotProcessor(processorVO);
        }
    }

    class CreateNFeRequestOfExtensionFirstTimeEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            // The same single-event class is built here as for the three other single extension
            // keys. The job kind reaches the processor only through what processorVO carries.
            return new NFeRequestOfExtensionEventProcessor(processorVO);
        }
    }

    class CreateNFeRequestOfExtensionSecondTimeEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeRequestOfExtensionSecondTimeEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            // Second-time request in Lot form. It builds the shared
            // NFeRequestOfExtensionEventLotProcessor, as do the other three extension Lot keys.
            return new NFeRequestOfExtensionEventLotProcessor(processorVO);
        }
    }

    class CreateNFeRequestOfExtensionSecondTimeEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeRequestOfExtensionEventProcessor(processorVO);
        }
    }

    class CreateNFeUpdateEstimatedDeliveryDateEventLotProcessor : ICreateProcessor
    {
        /// <summary>
        /// Update of estimated delivery date pair, with Lot and single keys mapped to their own
        /// processors.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeUpdateEstimatedDeliveryDateEventLot; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeUpdateEstimatedDeliveryDateEventLotProcessor(processorVO);
        }
    }

    class CreateNFeUpdateEstimatedDeliveryDateEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeUpdateEstimatedDeliveryDateEventProcessor(processorVO);
        }
    }

    class CreateSendAuditorNFeProcessor : ICreateProcessor
    {
        /// <summary>
        /// SendAuditorNFe has no Entry prefix or ProcNFe suffix, which separates it from
        /// EntrySendAuditorNFeProcNFe. The two keys build different processor classes.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.SendAuditorNFe; } }
        public IProcessor Create(ProcessorVO processorVO)
        {
            // Create builds a new SendAuditorNFeProcessor from processorVO on each call, like
            // every other factory in this list.
            return new SendAuditorNFeProcessor(processorVO);
        }
    }
}
