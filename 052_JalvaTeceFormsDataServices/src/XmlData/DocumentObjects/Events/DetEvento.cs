/*
 * Base type for the detail payload of an event. Each subclass adds its own fields and overrides
 * Kind with a short label. A member declared as DetEvento, such as detEvento in NFeInfEvento, can
 * hold any of the listed subclasses, and XmlSerializer writes and reads them as that one element.
 * In the XML, the concrete subclass is marked with an xsi:type attribute.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    // XmlSerializer only accepts the subclasses listed here through a DetEvento-typed member. Any
    // other derived type makes it throw InvalidOperationException, so each new payload class must
    // be added to this list.
    [XmlInclude(typeof(NFe.DetEventoNFeInsucess))]
    [XmlInclude(typeof(NFe.DetEventoNFeCancelInsucess))]
    [XmlInclude(typeof(NFe.DetEventoNFeCCe))]
    [XmlInclude(typeof(NFe.DetEventoNFeDeliveryReceipt))]
    [XmlInclude(typeof(NFe.DetEventoNFeFinancialConciliation))]
    [XmlInclude(typeof(NFe.DetEventoNFeCancelFinancialConciliation))]
    [XmlInclude(typeof(NFe.DetEventoNFeCancelOfDeliveryReceipt))]
    [XmlInclude(typeof(NFe.DetEventoNFeInterestedPlayer))]
    [XmlInclude(typeof(NFe.DetEventoNFeCancelamento))]
    [XmlInclude(typeof(NFe.DetEventoNFeOperationConfirm))]
    [XmlInclude(typeof(NFe.DetEventoNFeOperationKnowledge))]
    [XmlInclude(typeof(NFe.DetEventoNFeOperationUnknown))]
    [XmlInclude(typeof(NFe.DetEventoNFeOperationNotConfirmed))]
    [XmlInclude(typeof(NFe.DetEventoNFeExtension))]
    [XmlInclude(typeof(NFe.DetEventoNFeCancelExtension))]
    [XmlInclude(typeof(NFe.DetEventoNFeEnvFisco))]

    [XmlInclude(typeof(NFe.DetEventoNFeEPEC))]
    [XmlInclude(typeof(NFe.DetEventoNFeAverbation))]
    [XmlInclude(typeof(NFe.DetEventoNFeEffectivePayment))]
    [XmlInclude(typeof(NFe.DetEventoNFePresumedCreditAppropriation))]
    [XmlInclude(typeof(NFe.DetEventoNFeItemImmobilization))]
    [XmlInclude(typeof(NFe.DetEventoNFeFuelCreditAppropriation))]
    [XmlInclude(typeof(NFe.DetEventoNFeDependentActivityCreditAppropriation))]
    [XmlInclude(typeof(NFe.DetEventoNFeIBSTransfer))]
    [XmlInclude(typeof(NFe.DetEventoNFeCBSTransfer))]
    [XmlInclude(typeof(NFe.DetEventoNFeLossOrTheftEventByAcquirer))]
    [XmlInclude(typeof(NFe.DetEventoNFeDebitAcceptanceByCreditNote))]
    [XmlInclude(typeof(NFe.DetEventoNFeGenericCancellationEvent))]
    [XmlInclude(typeof(NFe.DetEventoNFeIBSTransferFisco))]
    [XmlInclude(typeof(NFe.DetEventoNFeCBSTransferFisco))]
    [XmlInclude(typeof(NFe.DetEventoNFeImportALCZFM))]
    [XmlInclude(typeof(NFe.DetEventoNFeLossOrTheftEventBySupplier))]
    [XmlInclude(typeof(NFe.DetEventoNFeNoSupplyWithAdvancePayment))]
    [XmlInclude(typeof(NFe.DetEventoNFeUpdateEstimatedDeliveryDate))]
    [XmlInclude(typeof(NFe.DetEventoNFeEvVincPgtoVO))]
    public class DetEvento
    {
        /// <summary>
        /// XmlIgnore keeps the label out of the XML. Subclasses return their own value, and the
        /// base returns "DetEvento".
        /// </summary>
        [XmlIgnore]
        public virtual string Kind { get { return "DetEvento"; } }
    }
}
