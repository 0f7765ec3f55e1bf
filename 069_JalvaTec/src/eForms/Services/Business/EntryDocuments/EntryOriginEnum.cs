/*
 * Defines three enums: the kinds of origin an entry can have, and two schema tables. The schema
 * tables give each member an explicit number and a Description string ending in "_v". That string
 * is read through System.ComponentModel.DescriptionAttribute, so the text, not the member name, is
 * what a reader gets.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Members take the default values 0, 1 and 2 in declaration order, so inserting a member
    /// before Database would change the numbers of those after it.
    /// </summary>
    public enum OriginKindEnum
    {
        Email,
        FileSystem,
        Database
    }

    /// <summary>
    /// Explicit values 0 to 13 keep each member's number fixed however members are ordered. Casing
    /// can differ between name and Description, for example procCteOS carries procCTeOS_v.
    /// </summary>
    public enum XsdsNames
    {
        [Description("procNfe_v")]
        procNfe = 0,

        [Description("procEventoNFe_v")]
        procEventoNfe = 1,

        [Description("procCancNFe_v")]
        procCancNfe = 2,

        [Description("procCte_v")]
        procCte = 3,

        [Description("procCTeOS_v")]
        procCteOS = 4,

        [Description("procCancCTe_v")]
        procCancCte = 5,

        [Description("cteModalRodoviario_v")]
        cteModalRodoviario = 6,

        [Description("cteModalRodoviarioOS_v")]
        cteModalRodoviarioOS = 7,

        [Description("cteModalAereo_v")]
        cteModalAereo = 8,

        [Description("cteModalAquaviario_v")]
        cteModalAquaviario = 9,

        [Description("cteModalFerroviario_v")]
        cteModalFerroviario = 10,

        [Description("cteModalDutoviario_v")]
        cteModalDutoviario = 11,

        [Description("cteMultiModal_v")]
        cteMultiModal = 12,

        [Description("procCTeSimp_v")]
        procCteSimp = 13
    }

    /// <summary>
    /// Numbered 0 to 35 with no gaps. Members from 18 onward go back to nfe names and end with two
    /// cte ones, so the inline NFe and CTe headings only frame the first eighteen members.
    /// </summary>
    public enum XsdsEventNames
    {
        //NFe
        [Description("e110111_v")]
        nfeEventCanc = 0,

        [Description("e110110_v")]
        nfeEventCCe = 1,

        [Description("e110130_v")]
        nfeEventDeliveryReceipt = 2,

        [Description("e110131_v")]
        nfeEventCancDeliveryReceipt = 3,

        [Description("e110192_v")]
        nfeEventDeliveryInsucess = 4,

        [Description("e110193_v")]
        nfeEventCancDeliveryInsucess = 5,

        [Description("e110750_v")]
        nfeEventFinancial = 6,

        [Description("e110751_v")]
        nfeEventCancelFinancial = 7,
        //CTe
        [Description("evCancCTe_v")]
        cteEventtCanc = 8,

        [Description("evCCeCTe_v")]
        cteEventCCe = 9,

        [Description("evEPECCTe_v")]
        cteEventEPEC = 10,

        [Description("evRegMultimodal_v")]
        cteEventtMultimodal = 11,

        /// <summary>
        /// Sits among the event members, though its Description starts with proc like the XsdsNames
        /// entries.
        /// </summary>
        [Description("procEventoCTe_v")]
        procEventoCte = 12,

        [Description("evGTV_v")]
        cteEventGTV = 13,
        [Description("evCECTe_v")]
        cteEventCE = 14,

        [Description("evCancCECTe_v")]
        cteEventCancCE = 15,
        

        [Description("evIECTe_v")]
        cteEventInsuccess = 16,

        [Description("evCancIECTe_v")]
        cteEventCancelInsuccess = 17,
        
        [Description("e110001_v")]
        nfeGenericCancellationEvent = 18,
        
        [Description("e112110_v")]
        nfeEffectivePayment = 19,

        [Description("e112120_v")]
        nfeImportALCZFM = 20,

        [Description("e112130_v")]
        nfeLossOrTheftEventBySupplier = 21,

        [Description("e112140_v")]
        nfeNoSupplyWithAdvancePayment = 22,

        [Description("e211110_v")]
        nfePresumedCreditAppropriation = 23,

        [Description("e211124_v")]
        nfeLossOrTheftEventByAcquirer = 24,

        [Description("e211128_v")]
        nfeDebitAcceptanceByCreditNote = 25,

        [Description("e211130_v")]
        nfeItemImmobilization = 26,

        [Description("e211140_v")]
        nfeFuelCreditAppropriation = 27,

        [Description("e211150_v")]
        nfeDependentActivityCreditAppropriation = 28,

        [Description("e212110_v")]
        nfeIBSTransfer = 29,

        [Description("e212120_v")]
        nfeCBSTransfer = 30,

        [Description("e412120_v")]
        nfeIBSTransferFisco = 31,

        [Description("e412130_v")]
        nfeCBSTransferFisco = 32,

        /// <summary>
        /// Starts with an uppercase N, unlike the other nfe members, so any code that matches
        /// member names as text must use it exactly as written.
        /// </summary>
        [Description("e110300_v")]
        NFePaymentLink = 33,

        [Description("evVincPgto_v")]
        ctePaymentLink = 34,

        [Description("evCancVincPgto_v")]
        cteCancelPaymentLink = 35
    }
}
