/*
 * Lists the document and event kinds a DFe consult can return for NF-e, CT-e and MDF-e. Most
 * values are implicit, counting up by one from the last explicit value, with restarts at 30, 36,
 * 70 and 84 and Empty set apart at 9999. Inserting or moving a member inside an implicit run
 * shifts the value of every member after it up to the next explicit one, so values already stored
 * would then name other kinds.
 */
namespace JalvaTec.eForms.VO.DFeService
{
    public enum DFeReturnKindEnum
    {
        /// <summary>
        /// resNFe is 0, and the implicit run reaches CTeCancDeliveryReceipt at 27.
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
        /// Restarting at 30 leaves 28 and 29 unused; the run goes on with NFeSuframaInternalization
        /// at 31, CTeAuthorizedMDFe at 32 and CTeCanceledMDFe at 33.
        /// </summary>
        NFeSuframaSurvey = 30,
        NFeSuframaInternalization,
        CTeAuthorizedMDFe,
        CTeCanceledMDFe,
        /// <summary>
        /// Restarting at 36 leaves 34 and 35 unused; this run ends with
        /// NFePresumedCreditAppropriationEvent at 68, and procCTeSimp, for example, lands at 65.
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
        /// Restarting at 70 leaves 69 unused; CTePaymentLinkEvent is 82 and
        /// CTeCancelPaymentLinkEvent is 83, so the explicit values from 84 follow with no gap.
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
        CTeCancelPaymentLinkEvent,
        // Events the DFe consult reads from the NF-e, CT-e and MDF-e distribution that no member above means; their stored values are not known from the code.
        EVENTOINUTILIZACAONFE = 84,
        /// <summary>
        /// From here on every value is set by hand, so moving these members does not change their
        /// numbers, but a new member needs its own unused value.
        /// </summary>
        EVENTOCANCELAMENTOPORSUBSTITUICAONFE = 85,
        EVENTOAUTORIZACAOUSOEXTERNONFE = 86,
        PROCEVENTOATUALIZAXMLAUTCANCELAMENTOEVENTOCANCELACAONFCOM = 87,
        PROCEVENTOATUALIZAXMLAUTCANCELAMENTONFCOM = 88,
        EVENTODESCONHECIMENTOTRANSPORTE = 89,
        PROCEVENTOCANCELCANCELAMENTODFE = 90,
        PROCEVENTOCANCELINCLUSAODFE = 91,
        PROCEVENTOCREDITOOUTORGADO = 92,
        PROCEVENTOCANCELCREDITOOUTORGADO = 93,
        PROCEVENTOATUALIZACAOPREVISAOENTREGA = 94,
        PROCEVENTODESTINACAOCONSUMOPESSOAL = 95,
        PROCEVENTOGTVCTE = 96,
        EVENTOMULTIMODALCTE = 97,
        EVENTOCIENCIAOPERACAOCTE = 98,
        EVENTOINUTILIZACAOCTE = 99,
        PROCEVENTOCTESUBSTITUICAO = 100,
        EVENTOCONFIRMAPRESTACAOCTE = 101,
        PROCEVENTORECHAMADAPAGAMENTO_CTE = 102,
        PROCEVENTOALTERACAO_CONTRATO_CTE = 103,
        PROCEVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA = 104,
        PROCEVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA_AUT = 105,
        EVENTOPENDINCMDFE = 106,
        EVENTOINCLUSAONFFORAMDFE = 107,
        PROCEVENTOFORCA_INTERROMPERCONTRATO_MDFE = 108,
        /// <summary>
        /// Usado exclusivamente em métodos que leem o xml do documento 
        /// </summary>
        Empty = 9999
    }
}
