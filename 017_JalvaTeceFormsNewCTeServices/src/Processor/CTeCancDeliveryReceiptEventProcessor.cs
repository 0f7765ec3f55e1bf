/*
 * Defines the CT-e event that cancels an electronic delivery receipt. It gives the base event
 * processor three things: its code, its display name and the progress message to report while
 * sending. All other processing is inherited from AbstractCTeEventProcessor.
 */
using JalvaTec.eForms.New.CTeServices.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Service;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public class CTeCancDeliveryReceiptEventProcessor : AbstractCTeEventProcessor
    {
        /// <summary>
        /// Passes the event DTO straight to the base class, since this subclass keeps no state of
        /// its own.
        /// </summary>
        public CTeCancDeliveryReceiptEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
        }

        public override Messages GetSendingEventMessage()
        {
            // The cancel delivery receipt sending message is the one reported while this event is being sent.
            return Messages.EnviandoEventoCancComprovanteEntrega;
        }

        public override string Code
        {
            get
            {
                return "110181";
            }
        }

        public override string Name
        {
            get
            {
                return "Cancelamento do Comprovante de Entrega Eletronico do CT-e";
            }
        }
    }
}
