/*
 * Turns a ProcessorEnum value plus a ProcessorVO into a processor. A shared factory is built the
 * first time Instance is read. Its constructor calls RegisterAll, which passes creators to
 * Register, and Register stores each one in a dictionary under its Key. CreateProcessor later
 * finds the creator for a requested value and calls its Create, so the creator table is built once
 * per factory while every request gets its own processor.
 */
using System.Collections.Generic;
using log4net;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Business.Processor.Impl;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class ProcessorFactory
    {
        /// <summary>
        /// Stays null until the first read of Instance. Once set, nothing in this class assigns it
        /// again.
        /// </summary>
        private static ProcessorFactory _instance;
        /// <summary>
        /// Guards the null check and the construction, so two threads reading Instance at the same
        /// moment cannot each build a factory.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// Lazily built shared factory. The first reader runs the whole RegisterAll sequence while
        /// holding the lock, and later readers get that same object.
        /// </summary>
        public static ProcessorFactory Instance
        {
            get
            {
                // The lock is taken on every read, not only on first use, so each access pays for
                // the lock. In return, no reader can see a half-built table.
                lock (lockObject)
                {

                    if (_instance == null)
                        _instance = new ProcessorFactory();
                }
                // Read after the lock is released. By then _instance is set and fully registered,
                // because construction finished inside the lock.
                return _instance;
            }
        }

        /// <summary>
        /// Written only by Register, which is called only while the constructor runs. After that,
        /// CreateProcessor only reads it.
        /// </summary>
        private IDictionary<ProcessorEnum, ICreateProcessor> processors = new Dictionary<ProcessorEnum, ICreateProcessor>();

        /// <summary>
        /// The constructor is public, so code can also build separate factories besides Instance.
        /// Each one runs RegisterAll and holds its own table.
        /// </summary>
        public ProcessorFactory()
        {
            RegisterAll();

        }

        /// <summary>
        /// Call order matters only when two creators share a key: Register overwrites, so the later
        /// one wins. Example: if creators A and B both return key K and are registered A then B,
        /// CreateProcessor(K, vo) returns B.Create(vo).
        /// </summary>
        private void RegisterAll()
        {

            // NFe creators. Each of these calls adds or replaces exactly one entry, the one under
            // the creator's Key.
            Register(new CreateNfeSendProcessor());
            Register(new CreateNfeReceiveProcessor());

            Register(new CreateNfeContingencyProcessor());
            Register(new CreateNFeNullifyProcessor());
            Register(new CreateNFeCancelProcessor());
            Register(new CreateNFeConsultProcessor());
            Register(new CreateNFeCancelOrInutProcessor());
            Register(new CreateNFeAbortProcessor());
            Register(new CreateNFeAdjustProcessor());
            Register(new CreateNFeBoletoProcessor()); // Gerar Boleto da NFe

            // MDFe creators, with event keys and their Lot partners registered as separate
            // entries.
            Register(new CreateMDFeSendProcessor());
            Register(new CreateMDFeAbortProcessor());
            Register(new CreateMDFeContingencyProcessor());
            Register(new CreateMDFeConsultProcessor());
            Register(new CreateMDFeCancelEventProcessor());
            Register(new CreateMDFeCancelEventLotProcessor());
            Register(new CreateMDFeClosureEventProcessor());
            Register(new CreateMDFeClosureEventLotProcessor());
            Register(new CreateMDFeConductorInclusionEventProcessor());
            Register(new CreateMDFeConductorInclusionEventLotProcessor());
            Register(new CreateMDFeTransportPaymentEventProcessor());
            Register(new CreateMDFeTransportPaymentEventLotProcessor());
            Register(new CreateMDFeDFeInclusionEventProcessor());
            Register(new CreateMDFeDFeInclusionEventLotProcessor());
            Register(new CreateMDFeConsultDocNotClosedProcessor());
            Register(new CreateMDFeAdjustProcessor());
            Register(new CreateMDFeOperationConfirmEventProcessor());
            Register(new CreateMDFeOperationConfirmEventLotProcessor());
            Register(new CreateMDFePaymentAlterationEventProcessor());
            Register(new CreateMDFePaymentAlterationEventLotProcessor());

            // Forms, filter, registry and Cold creators. Several of these keys build the same
            // processor class, but each key still gets its own entry.
            Register(new CreateFormsSendProcessor());
            Register(new CreateFormsLotSendProcessor());
            Register(new CreateDPSSendProcessor());
            Register(new CreateFPSSendProcessor());
            Register(new CreateFilterSendProcessor());
            Register(new CreateConnectorFilterProcessor());
            Register(new CreateEntryFilterProcessorToRegistry());
            Register(new CreateEntryFilterProcessorToRegistryEvent());
            Register(new CreateGetFilterProcessor());
            // ColdSend and ColdSendForbidden are different keys, so these two creators coexist in
            // the table even though both build ColdSendProcessor.
            Register(new CreateColdProcessor());
            Register(new CreateColdSendForbiddenProcessor());
            Register(new CreateColdSendCancProcessor());
            Register(new CreateColdUpdateProcessor());
            Register(new CreateColdUpdateRelatedProcessor());
            Register(new CreateColdSendNullifyProcessor());
            // Entry creators. Their keys determine which integration or receive processor a
            // request reaches.
            Register(new CreateEntryAuthConfirmProcessor());
            Register(new CreateEntryAuthIntegrationProcessor());
            Register(new CreateEntryCancIntegrationProcessor());
            Register(new CreateEntryColdNFeCTeAuthSendProcessor());
            Register(new CreateEntryColdMDFeAuthSendProcessor());
            Register(new CreateEntryColdCancSendProcessor());
            Register(new CreateEntryProcCancCTeReceiveProcessor());
            Register(new CreateEntryProcCancNFeReceiveProcessor());
            Register(new CreateEntryProcNFeReceiveProcessor());
            Register(new CreateEntryProcCTeReceiveProcessor());
            Register(new CreateEntryProcCTeSimpReceiveProcessor());
            Register(new CreateEntryProcCTeOSReceiveProcessor());
            Register(new CreateEntryRejectIntegrationProcessor());
            Register(new CreateEntryNFeEventSearchProcessor());
            Register(new CreateEntryCTeEventSearchProcessor());
            Register(new CreateEntryCTeOSEventSearchProcessor());
            Register(new CreateEntryEventIntegrationProcessor());
            Register(new CreateEntryEventIntegrationAsProcCancProcessor());
            // These two calls register the same creator classes as the two calls just above.
            // Register assigns by key, so the table still holds one entry each for
            // EntryIntegrationEvent and EntryIntegrationEventAsProcCanc.
            Register(new CreateEntryEventIntegrationProcessor());
            Register(new CreateEntryEventIntegrationAsProcCancProcessor());
            Register(new CreateEntryCTeEventIntegrationProcessor());
            Register(new CreateEntryCTeEventIntegrationAsProcCancProcessor());
            Register(new CreateEntryColdEventSendProcessor());
            Register(new CreateEntrySendADeProcessor());
            Register(new CreateEntryConsultADeProcessor());
            Register(new CreateEntryReturnADeProcessor());

            Register(new CreateCTeServiceDeliveryInDisagreementEventProcessor());
            Register(new CreateEntryFormsNFeSendProcessor());

            //! Eventos do Sefaz - Início
            #region Eventos da NF-e
            Register(new CreateNFeCCeProcessor());
            // Event creators, each registered next to its Lot partner. A lookup for the event key
            // and one for the Lot key reach different creators.
            Register(new CreateNFeCCeLotProcessor());
            Register(new CreateNFeCancelEventProcessor());
            Register(new CreateNFeCancelEventLotProcessor());
            Register(new CreateColdSendEventProcessor());

            //! Envio de manifestação do destinatário
            Register(new CreateNFeOperationKnowledgeEventProcessor());
            Register(new CreateNFeOperationConfirmEventProcessor());
            Register(new CreateNFeOperationUnknownEventProcessor());
            Register(new CreateNFeOperationNotConfirmedEventProcessor());

            Register(new CreateNFeOperationKnowledgeEventLotProcessor());
            Register(new CreateNFeOperationConfirmEventLotProcessor());
            Register(new CreateNFeOperationUnknownEventLotProcessor());
            Register(new CreateNFeOperationNotConfirmedEventLotProcessor());

            Register(new CreateNFeEPECEventProcessor());
            Register(new CreateNFeEPECEventLotProcessor());

            Register(new CreateNFeInterestedPlayerEventProcessor());
            Register(new CreateNFeInterestedPlayerEventLotProcessor());

            Register(new CreateNFeDeliveryReceiptEventProcessor());
            Register(new CreateNFeDeliveryReceiptEventLotProcessor());

            Register(new CreateNFeInsucessEventProcessor());
            Register(new CreateNFeInsucessEventLotProcessor());

            Register(new CreateNFeCancelOfDeliveryReceiptEventProcessor());
            Register(new CreateNFeCancelOfDeliveryReceiptEventLotProcessor());

            Register(new CreateNFeRequestOfExtensionFirstTimeEventProcessor());
            Register(new CreateNFeRequestOfExtensionFirstTimeEventLotProcessor());

            Register(new CreateNFeRequestOfExtensionSecondTimeEventProcessor());
            Register(new CreateNFeRequestOfExtensionSecondTimeEventLotProcessor());

            Register(new CreateNFeCancelOfRequestOfExtensionFirstTimeEventProcessor());
            Register(new CreateNFeCancelOfRequestOfExtensionFirstTimeEventLotProcessor());

            Register(new CreateNFeCancelOfRequestOfExtensionSecondTimeEventProcessor());
            Register(new CreateNFeCancelOfRequestOfExtensionSecondTimeEventLotProcessor());

            #endregion

            #region Eventos da CT-e
            // CTe event creators, registered as plain and Lot pairs like the NFe events above.
            Register(new CreateCTeServiceDeliveryInDisagreementEventLotProcessor());
            Register(new CreateCTeCancelServiceDeliveryInDisagreementEventProcessor());
            Register(new CreateCTeCancelServiceDeliveryInDisagreementEventLotProcessor());
            #endregion

            //! Eventos do Sefaz - Fim

            //! Eventos do Sefaz - CD-e

            Register(new CreateNFeCheckoutProcessor());
            // These creators are also grouped in plain and Lot pairs. Their order relative to each
            // other does not affect lookups, since their keys differ.
            Register(new CreateNFeCheckoutLotProcessor());
            Register(new CreateNFeCancCheckoutProcessor());
            Register(new CreateNFeCancCheckoutLotProcessor());

            Register(new CreateNFeFinancialConciliationEventLotProcessor());
            Register(new CreateNFeFinancialConciliationEventProcessor());
            Register(new CreateNFeCancelFinancialConciliationEventLotProcessor());
            Register(new CreateNFeCancelFinancialConciliationEventProcessor());
            Register(new CreateNFeCancelOfInsucessEventProcessor());
            Register(new CreateNFeCancelOfInsucessEventLotProcessor());
            Register(new CreateNFePresumedCreditAppropriationEventProcessor());
            Register(new CreateNFePresumedCreditAppropriationEventLotProcessor());
            Register(new CreateNFeLossOrTheftByAcquirerEventProcessor());
            Register(new CreateNFeLossOrTheftByAcquirerEventLotProcessor());
            Register(new CreateNFeDebitAcceptanceByCreditNoteEventProcessor());
            Register(new CreateNFeDebitAcceptanceByCreditNoteEventLotProcessor());
            Register(new CreateNFeItemImmobilizationEventProcessor());
            Register(new CreateNFeItemImmobilizationEventLotProcessor());
            Register(new CreateNFeFuelCreditAppropriationEventProcessor());
            Register(new CreateNFeFuelCreditAppropriationEventLotProcessor());
            Register(new CreateNFeDependentActivityCreditAppropriationEventProcessor());
            Register(new CreateNFeDependentActivityCreditAppropriationEventLotProcessor());
            Register(new CreateNFeIBSTransferEventProcessor());
            Register(new CreateNFeIBSTransferEventLotProcessor());
            Register(new CreateNFeCBSTransferEventProcessor());
            Register(new CreateNFeCBSTransferEventLotProcessor());
            Register(new CreateNFeGenericCancellationEventProcessor());
            Register(new CreateNFeGenericCancellationEventLotProcessor());
            Register(new CreateNFeLossOrTheftBySupplierEventProcessor());
            Register(new CreateNFeLossOrTheftBySupplierEventLotProcessor());
            Register(new CreateNFeEffectivePaymentEventProcessor());
            Register(new CreateNFeEffectivePaymentEventLotProcessor());
            Register(new CreateNFeImportALCZFMEventProcessor());
            Register(new CreateNFeImportALCZFMEventLotProcessor());
            Register(new CreateNFeNoSupplyWithAdvancePaymentEventProcessor());
            Register(new CreateNFeNoSupplyWithAdvancePaymentEventLotProcessor());
            Register(new CreateNFeUpdateEstimatedDeliveryDateEventProcessor());
            Register(new CreateNFeUpdateEstimatedDeliveryDateEventLotProcessor());
            Register(new CreateNFePaymentLinkEventProcessor());
            Register(new CreateNFePaymentLinkEventLotProcessor());
            // Two auditor creators, one plain and one Entry. Each is registered under its own key.
            Register(new CreateSendAuditorNFeProcessor());
            Register(new CreateEntrySendAuditorNFeProcessor());

            // Registered like any other key. CreateProcessor does not fall back to Empty for
            // unknown values, so callers get it only by passing ProcessorEnum.Empty.
            Register(new CreateEmptyProcessor());
        }

        /// <summary>
        /// Uses the dictionary indexer rather than Add, so a repeated key replaces the stored
        /// creator instead of throwing ArgumentException. A null argument fails at processor.Key
        /// with NullReferenceException.
        /// </summary>
        private void Register(ICreateProcessor processor)
        {
            processors[processor.Key] = processor;
        }

        /// <summary>
        /// Finds the creator by key and hands processorVO to its Create. A value with no registered
        /// creator makes the indexer throw KeyNotFoundException, which this method does not catch.
        /// Creators such as CreateNfeSendProcessor build a new processor on each Create call, so
        /// each caller gets its own instance.
        /// </summary>
        public IProcessor CreateProcessor(ProcessorEnum processorEnum,
            ProcessorVO processorVO)
        {
            return processors[processorEnum].Create(processorVO);
        }
    }
}
