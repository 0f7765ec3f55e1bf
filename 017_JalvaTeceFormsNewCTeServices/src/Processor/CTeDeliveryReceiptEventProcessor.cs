/*
 * Describes the CT-e delivery receipt event to the shared event processor base through its code,
 * display name and sending message, passing the constructor's settings straight to that base.
 */
using JalvaTec.eForms.New.CTeServices.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Sends the electronic delivery receipt event of a CT-e.
    /// </summary>
    public class CTeDeliveryReceiptEventProcessor : AbstractCTeEventProcessor
    {
        public CTeDeliveryReceiptEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
        }

        public override Messages GetSendingEventMessage()
        {
            return Messages.EnviandoEventoComprovanteEntrega;
        }

        public override string Code
        {
            // Signing computes the delivery hash only for documents containing tpEvento 110180, so
            // this code must stay in step with that check.
            get { return "110180"; }
        }

        public override string Name
        {
            get { return "Comprovante de Entrega Eletronico do CT-e"; }
        }
    }
}
