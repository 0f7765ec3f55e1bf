/*
 * Lists the event types the status filter can offer, each with the number that is sent as the
 * filter value; member names are only labels, so changing a number changes which events match. The
 * numbering skips values such as 10, 13, 14, 19 and 20, which the filter therefore cannot choose.
 */
namespace eMonitor.Models
{
    /// <summary>
    /// Event types offered by the unauthorized-events status filter. The filter value is sent as
    /// the TPEVENTO the data layer matches, which holds the EventEnum value of the event
    /// (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events); All is 21, the value the
    /// data layer reads as "no event-type filter".
    /// </summary>
    public enum UnauthorizedEventsFilterStatus
    {
        /// <summary>
        /// Zero is the enum's default, so a field of this type left unassigned means correction
        /// letters, not All.
        /// </summary>
        NfeCorrectionLetter = 0,
        NfeCancellation = 1,
        ConfirmationOfOperationNfe = 2,
        AwarenessOfOperation = 3,
        OperationDivestitureNfe = 4,
        OperationNotPerformedNfe = 5,
        MdfeCancellation = 6,
        MdfeClosure = 7,
        CteCancellation = 8,
        CteCorrectionLetter = 9,
        MultimodalRegisterCTe = 11,
        DriverInclusionMDFe = 12,
        RequestFirstDeadlineExtensionNfe = 15,
        RequestForPostponementOfTheSecondDeadlineNFe = 16,
        RequestFirstDeadlineExtensionNfeCancellation = 17,
        RequestForPostponementOfTheSecondDeadlineNFeCancellation = 18,
        /// <summary>
        /// Numerically an ordinary member, placed among the event values by its number; only the
        /// data layer's reading of 21 makes it mean no filter.
        /// </summary>
        All = 21,
        DisagreementProvisionOfTheServiceCTeCTeOS = 23,
        GtvInformation = 25,
        MDFeInsertionsDFe = 27,
        CTEDeliveryReceipt = 28,
        CTEDeliveryReceiptCancellation = 29,
        OutgoingNfeRegistration = 34,
        NfeCancellationFromCancellationOfTypeOutNfe = 35,
        TransportOperationPayment = 40,
        InterestedActorsForNfe = 53,
        NfeDeliveryReceipt = 54,
        NFeDeliveryReceiptCancellation = 55,
        TransportServiceConfirmation = 56,
        TransportChange = 57,
        CancelingTheProvisionOfTheServiceAtDisagreement = 58,
        CTeDeliveryFailureInsuccess = 59,
        CancellationOfTheCTEDeliveryFailureInsuccess = 60,
        FinancialReconciliationNfe = 61,
        EventCancellationOfFinancialReconciliationNFe = 62,
        NFeDeliveryFailureInsuccess = 63,
        CancellationOfNfeDeliveryFailure = 64,
        EventCancel = 65,
        EffectivePayment = 66,
        ImportOnALCOrZFM = 67,
        Perishability = 68,
        PresumedCreditRequest = 70,
        DebitAcceptance = 73,
        ItemImmobilization = 74,
        FuelCreditAppropriation = 75,
        CreditApropriationActivity = 76,
        IbsCreditTransferNfe = 77,
        IbsCreditNfe = 78,
        SchedulingActualizationDelivery = 81,
        BindingPaymentCTe = 82,
        CancellationBindingCte = 83,
        /// <summary>
        /// The highest value offered; members are kept in ascending numeric order, which the enum
        /// itself does not require.
        /// </summary>
        PaymentBindingNfe = 84
    }
}
