/*
 * Maps each ProcessorEnum value to the code that builds its processor, using one small creator
 * class per value. Each creator returns a constant from Key and, in Create, builds a processor
 * around the ProcessorVO it is handed. The classes have no fields, so a single instance of each
 * can serve every request. ProcessorFactory instantiates these creators, files them in a
 * dictionary under their Key, and later finds a creator by enum value and calls Create. Some keys
 * lead to the same processor class, so keys and processor classes do not map one to one.
 */
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Business.Processor.Impl;

namespace JalvaTec.Services.Business.Processor.Core
{
    #region [NFe e CTe]

    #region [Nfe]
    /// <summary>
    /// Creator for NFeSend. Like every creator in this file it keeps no state, so repeated Create
    /// calls do not affect each other, and each call builds a new NFeSendProcessor.
    /// </summary>
    class CreateNfeSendProcessor : ICreateProcessor
    {
        /// <summary>
        /// The factory files this creator under the value Key returns, so this value is the lookup
        /// key. Registering another creator with the same Key replaces this one.
        /// </summary>
        public ProcessorEnum Key { get { return ProcessorEnum.NFeSend; } }

        /// <summary>
        /// The caller gets back the IProcessor interface, not the concrete class, so the rest of
        /// the pipeline does not depend on which processor class was chosen.
        /// </summary>
        public IProcessor Create(ProcessorVO processorVO)
        {
            // The processorVO is passed on unchanged and is not checked for null here. Any
            // validation of it happens in the processor constructor.
            return new NFeSendProcessor(processorVO);
        }
    }

    /// <summary>
    /// Counterpart of the send creator for the NFeReceive key. Its processor class is separate from
    /// the send one.
    /// </summary>
    class CreateNfeReceiveProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeReceive; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeReceiveProcessor(processorVO);
        }
    }

    /// <summary>
    /// One processor class serves the combined NFeCancelOrInut key. This key is distinct from
    /// NFeCancel and NFeNullify, each of which has its own creator below.
    /// </summary>
    class CreateNFeCancelOrInutProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancelOrInut; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelOrInutProcessor(processorVO);
        }
    }

    #region [ ProcessorsCold ]
    /// <summary>
    /// The creators in this region tie the ColdSendCanc, ColdUpdate, ColdUpdateRelated and
    /// ColdSendNullify keys to their own processor classes. The ColdSend and ColdSendForbidden
    /// creators sit in the later Cold region.
    /// </summary>
    class CreateColdSendCancProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.ColdSendCanc; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new ColdSendCancProcessor(processorVO);
        }
    }

    /// <summary>
    /// ColdUpdate and ColdUpdateRelated are separate keys that build separate processor classes.
    /// Changing one creator leaves the other untouched.
    /// </summary>
    class CreateColdUpdateProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.ColdUpdate; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new ColdUpdateProcessor(processorVO);
        }
    }

    class CreateColdUpdateRelatedProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.ColdUpdateRelated; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new ColdUpdateRelatedProcessor(processorVO);
        }
    }

    /// <summary>
    /// Builds ColdSendNullifyProcessor for the ColdSendNullify key.
    /// </summary>
    class CreateColdSendNullifyProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.ColdSendNullify; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new ColdSendNullifyProcessor(processorVO);
        }
    }
    #endregion


    /// <summary>
    /// Plain cancel key, kept apart from the combined NFeCancelOrInut key above.
    /// </summary>
    class CreateNFeCancelProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeCancel; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeCancelProcessor(processorVO);
        }
    }

    /// <summary>
    /// Builds NFeConsultProcessor for the NFeConsult key.
    /// </summary>
    class CreateNFeConsultProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeConsult; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeConsultProcessor(processorVO);
        }
    }

    class CreateNFeNullifyProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeNullify; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeNullifyProcessor(processorVO);
        }
    }

    /// <summary>
    /// Builds NFeContingencyProcessor for the NFeContingency key.
    /// </summary>
    class CreateNfeContingencyProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeContingency; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeContingencyProcessor(processorVO);
        }
    }

    class CreateNFeAbortProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeAbort; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeAbortProcessor(processorVO);
        }
    }

    /// <summary>
    /// Builds NFeAdjustProcessor for the NFeAdjust key. MDFe has its own MDFeAdjust creator further
    /// down.
    /// </summary>
    class CreateNFeAdjustProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.NFeAdjust; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new NFeAdjustProcessor(processorVO);
        }
    }
    #endregion [Nfe]

    #region [MDFe]
    /// <summary>
    /// Most MDFe creators come in pairs: an event key and a matching key ending in Lot. Each half
    /// of a pair builds its own processor class, so the two can be changed independently.
    /// </summary>
    class CreateMDFeSendProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeSend; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeSendProcessor(processorVO);
        }
    }

    class CreateMDFeContingencyProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeContingency; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeContingencyProcessor(processorVO);
        }
    }

    class CreateMDFeAbortProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeAbort; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeAbortProcessor(processorVO);
        }
    }

    class CreateMDFeConsultProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeConsult; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeConsultProcessor(processorVO);
        }
    }

    class CreateMDFeCancelEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeCancelEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeCancelEventProcessor(processorVO);
        }
    }

    class CreateMDFeCancelEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeCancelEventLot; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeCancelEventLotProcessor(processorVO);
        }
    }

    /// <summary>
    /// The class name says Closure but the key is MDFeCloseEvent. Lookup goes by Key alone, so the
    /// class name plays no part in which requests reach this creator.
    /// </summary>
    class CreateMDFeClosureEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeCloseEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeClosureEventProcessor(processorVO);
        }
    }

    /// <summary>
    /// Lot partner of the closure creator, registered under MDFeCloseEventLot.
    /// </summary>
    class CreateMDFeClosureEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeCloseEventLot; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeClosureEventLotProcessor(processorVO);
        }
    }

    /// <summary>
    /// Builds MDFeConductorInclusionEventProcessor for the MDFeConductorInclusionEvent key. Its Lot
    /// partner follows.
    /// </summary>
    class CreateMDFeConductorInclusionEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeConductorInclusionEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeConductorInclusionEventProcessor(processorVO);
        }
    }

    class CreateMDFeConductorInclusionEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeConductorInclusionEventLot; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeConductorInclusionEventLotProcessor(processorVO);
        }
    }

    class CreateMDFeTransportPaymentEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeTransportPaymentEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeTransportPaymentEventProcessor(processorVO);
        }
    }

    class CreateMDFeTransportPaymentEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeTransportPaymentEventLot; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeTransportPaymentEventLotProcessor(processorVO);
        }
    }

    class CreateMDFeDFeInclusionEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeDFeInclusionEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeDFeInclusionEventProcessor(processorVO);
        }
    }

    class CreateMDFeDFeInclusionEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeDFeInclusionEventLot; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeDFeInclusionEventLotProcessor(processorVO);
        }
    }

    class CreateMDFePaymentAlterationEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFePaymentAlterationEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFePaymentAlterationEventProcessor(processorVO);
        }
    }

    class CreateMDFePaymentAlterationEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFePaymentAlterationEventLot; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFePaymentAlterationEventLotProcessor(processorVO);
        }
    }

    /// <summary>
    /// A standalone key with no Lot partner. It builds MDFeConsultDocNotClosedProcessor.
    /// </summary>
    class CreateMDFeConsultDocNotClosedProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeConsultDocNotClosed; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeConsultDocNotClosedProcessor(processorVO);
        }
    }

    /// <summary>
    /// Adjust creator for MDFe, separate from NFeAdjust. Each key builds its own processor class.
    /// </summary>
    class CreateMDFeAdjustProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeAdjust; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeAdjustProcessor(processorVO);
        }
    }

    class CreateMDFeOperationConfirmEventProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeOperationConfirmEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeOperationConfirmEventProcessor(processorVO);
        }
    }

    class CreateMDFeOperationConfirmEventLotProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.MDFeOperationConfirmEventLot; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new MDFeOperationConfirmEventLotProcessor(processorVO);
        }
    }
    #endregion [MDFe]

    #region [Forms]
    /// <summary>
    /// Builds DPSSendProcessor for DPSSend. This creator and the FPSSend one register independently
    /// of the FormsSend creators in the second Forms region.
    /// </summary>
    class CreateDPSSendProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.DPSSend; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new DPSSendProcessor(processorVO);
        }
    }

    class CreateFPSSendProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.FPSSend; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new FPSSendProcessor(processorVO);
        }
    }

    #endregion

    #region [Filter/Registry]
    /// <summary>
    /// FilterSend is a key of its own, distinct from Filter and GetFilter further down. It builds
    /// FilterSendProcessor.
    /// </summary>
    class CreateFilterSendProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.FilterSend; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new FilterSendProcessor(processorVO);
        }
    }
    #endregion [Filter/Registry]
    #region [Forms]
    /// <summary>
    /// A second region titled Forms. Region names do not affect compilation, and these creators are
    /// registered one by one like all the others.
    /// </summary>
    class CreateFormsSendProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.FormsSend; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new FormsSendProcessor(processorVO);
        }
    }

    /// <summary>
    /// The Lot form of FormsSend, with its own processor class.
    /// </summary>
    class CreateFormsLotSendProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.FormsLotSend; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new FormsLotSendProcessor(processorVO);
        }
    }
    #endregion [Forms]

    #region [Cold]
    /// <summary>
    /// The class name omits Send, but the key is ColdSend.
    /// </summary>
    class CreateColdProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.ColdSend; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new ColdSendProcessor(processorVO);
        }

    }
    /// <summary>
    /// ColdSendForbidden builds the same ColdSendProcessor as ColdSend. The processor receives only
    /// the ProcessorVO and never the key, so the two keys differ only in which creator is looked
    /// up.
    /// </summary>
    class CreateColdSendForbiddenProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.ColdSendForbidden; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new ColdSendProcessor(processorVO);
        }

    }
    #endregion [Cold]

    #region [Empty]
    /// <summary>
    /// Builds EmptyProcessor for the Empty key. The factory uses it only when a caller asks for
    /// Empty explicitly.
    /// </summary>
    class CreateEmptyProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.Empty; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EmptyProcessor(processorVO);
        }
    }
    #endregion [Empty]

    #region [Filter]
    /// <summary>
    /// The Filter key builds ConnectorFilterProcessor, not a class named after Filter alone.
    /// </summary>
    class CreateConnectorFilterProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.Filter; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new ConnectorFilterProcessor(processorVO);
        }
    }

    /// <summary>
    /// The RegistryEvent and Registry keys both build EntryFilterProcessor. The key is not passed
    /// to the processor, so any difference in behaviour has to come from the ProcessorVO.
    /// </summary>
    class CreateEntryFilterProcessorToRegistryEvent : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.RegistryEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryFilterProcessor(processorVO);
        }
    }
    /// <summary>
    /// Same processor class as the RegistryEvent creator above, under the Registry key.
    /// </summary>
    class CreateEntryFilterProcessorToRegistry : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.Registry; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryFilterProcessor(processorVO);
        }
    }
    #endregion [Filter]

    #region [GetFilter]
    /// <summary>
    /// Builds GetFilterProcessor for the GetFilter key.
    /// </summary>
    class CreateGetFilterProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.GetFilter; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new GetFilterProcessor(processorVO);
        }
    }
    #endregion [GetFilter]

    #region [EntryXmlPdfGet]

    /// <summary>
    /// Sits in a region titled EntryXmlPdfGet, but its key is EntryAuthConfirm.
    /// </summary>
    class CreateEntryAuthConfirmProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryAuthConfirm; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryAuthConfirmProcessor(processorVO);
        }
    }
    #endregion [EntryXmlPdfGet]

    #region [EntryERPIntegrationGeral]

    /// <summary>
    /// The key is EntryERPIntegrationProc, although the class and processor names say
    /// AuthIntegration.
    /// </summary>
    class CreateEntryAuthIntegrationProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryERPIntegrationProc; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryAuthIntegrationProcessor(processorVO);
        }
    }


    /// <summary>
    /// Builds EntryEventIntegrationProcessor for the EntryIntegrationEvent key.
    /// </summary>
    class CreateEntryEventIntegrationProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryIntegrationEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryEventIntegrationProcessor(processorVO);
        }
    }

    /// <summary>
    /// Shares EntryEventIntegrationProcessor with the creator above, under the
    /// EntryIntegrationEventAsProcCanc key. Both table entries yield processors of the same class.
    /// </summary>
    class CreateEntryEventIntegrationAsProcCancProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryIntegrationEventAsProcCanc; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryEventIntegrationProcessor(processorVO);
        }
    }

    /// <summary>
    /// CTe form of the event integration creator, with its own key and processor class.
    /// </summary>
    class CreateEntryCTeEventIntegrationProcessor : ICreateProcessor
    {
        public ProcessorEnum Key { get { return ProcessorEnum.EntryCTeIntegrationEvent; } }

        public IProcessor Create(ProcessorVO processorVO)
        {
            return new EntryCTeEventIntegrationProcessor(processorVO);
        }
    }

    #endregion [EntryERPIntegrationGeral]
    #endregion [NFe e CTe]
}
