namespace JalvaTec.eForms.VO.DFeService
{
    public enum DFeReturnKindEnum
    {
        /// <summary>
        /// Implicit numbering runs 0..27 up to CTeCancDeliveryReceipt, then jumps: NFeSuframaSurvey
        /// is forced to 30, so 28 and 29 are unused.
        /// </summary>
        resNFe,
        procNFe,
        NFeCancEvent,
        NFeCCeEvent,
        NFeEPECEvent,
        NFeOperationConfirmEvent,
        NFeOperationKnowledgeEvent,
        NFeOperationNotConfirmedEvent,
        NFeOperationUnknownEvent,
        procMDFe,
        MDFeCancelEvent,
        MDFeClosingEvent,
        MDFeConductorInclusionEvent,
        NFeRequestOfExtensionFirstTime,
        NFeRequestOfExtensionSecondTime,
        NFeCancelOfRequestOfExtensionFirstTime,
        NFeCancelOfRequestOfExtensionSecondTime,
        NFeResponseOfRequestOfExtensionFirstTime,
        NFeResponseOfRequestOfExtensionSecondTime,
        NFeResponseOfCancelOfRequestOfExtensionFirstTime,
        NFeResponseOfCancelOfRequestOfExtensionSecondTime,
        procCTe,
        CTeCancEvent,
        CTeCCeEvent,
        NFeAverbationForExport,
        MDFeDFeInclusionEvent,
        CTeDeliveryReceipt,
        CTeCancDeliveryReceipt,
        /// <summary>
        /// From here the members continue 31, 32, 33; 34 and 35 are skipped by the next explicit
        /// value.
        /// </summary>
        NFeSuframaSurvey = 30,
        NFeSuframaInternalization,
        CTeAuthorizedMDFe,
        CTeCanceledMDFe,
        /// <summary>
        /// Forced to 36; following members count up from here, reaching procCTeSimp at 66 and the
        /// next three at 67..69.
        /// </summary>
        NFeCTeAuthorization = 36,
        NFeCTeCanc,
        NFeMDFeAuthorization,
        NFeMDFeCanc,
        ProcCTeOS,
        CTeOSCancEvent,
        CTeOSCCeEvent,
        NFePassRecord,
        NFePassRecordCancel,
        NFePassRecordBRID,
        NFePassRecordMDFe,
        NFePassRecordMDFeWithCTe,
        NFeCancPassRecordMDFeWithCTe,
        NFeAutomaticPassRecordMDFe,
        NFeAutomaticPassRecordMDFeWithCTe,
        NFeMDFeAuthorizationWithCTe,
        NFeCancMDFeAuthorizationWithCTe,
        CTePassRecord,
        CTeAutomaticPassRecord,
        CTeEPECEvent,
        ServiceDeliveryInDisagreement,
        NFeDeliveryReceipt,
        NFeCancDeliveryReceipt,
        MDFeClosingEventFisco,
        CTeCancelServiceDeliveryInDisagreement,
        CTeInsuccess,
        CTeCancelInsuccess,
        NFeInsuccess,
        NFeCancelInsuccess,
        procCTeSimp,
        NFeCBSTransferEvent,
        NFeEffectivePaymentEvent,
        NFePresumedCreditAppropriationEvent,
        /// <summary>
        /// Forced to 70 right after 69, so this explicit value keeps numbering continuous; later
        /// members run 71..83.
        /// </summary>
        NFeLossOrTheftEventByAcquirerEvent = 70,
        NFeDebitAcceptanceByCreditNoteEvent,
        NFeItemImmobilizationEvent,
        NFeFuelCreditAppropriationEvent,
        NFeDependentActivityCreditAppropriationEvent,
        NFeIBSTransferEvent,
        NFeNoSupplyWithAdvancePaymentEvent,
        NFeIBSTransferFiscoEvent,
        NFeCBSTransferFiscoEvent,
        NFeGenericCancellationEvent,
        NFeImportALCZFMEvent,
        NFeLossOrTheftEventBySupplierEvent,
        CTePaymentLinkEvent,
        /// <summary>
        /// Stored values depend on these positions; new members should be added before Empty with
        /// explicit numbers to avoid shifting the rest.
        /// </summary>
        CTeCancelPaymentLinkEvent,
        /// <summary>
        /// Usado exclusivamente em métodos que leem o xml do documento 
        /// </summary>
        Empty = 9999
    }
}
