/*
 * Defines the CT-e event that cancels a delivery-insuccess event, supplying
 * AbstractCTeEventProcessor with event code 110191, its display name and the message shown while
 * the event is sent.
 */
using JalvaTec.eForms.New.CTeServices.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Cancels the delivery insuccess event of a CT-e.
    /// </summary>
    public class CTeCancelInsucessEventProcessor : AbstractCTeEventProcessor
    {
        public CTeCancelInsucessEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
        }

        public override Messages GetSendingEventMessage()
        {
            return Messages.EnviandoEventoCancelamentoInsucesso;
        }

        public override string Code
        {
            get { return "110191"; }
        }

        public override string Name
        {
            get { return "Cancelamento do Insucesso de Entrega do CT-e"; }
        }
    }
}
