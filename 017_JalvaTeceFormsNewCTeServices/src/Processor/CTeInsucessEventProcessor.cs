/*
 * Specializes the abstract CT-e event processor for a single event kind, supplying only the fixed
 * code, display name and sending-status message that the base class exposes as overridable
 * members.
 */
using JalvaTec.eForms.New.CTeServices.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public class CTeInsucessEventProcessor : AbstractCTeEventProcessor
    {
        /// <summary>
        /// Hands the processor DTO straight to the base constructor and keeps no state of its own.
        /// </summary>
        public CTeInsucessEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
        }

        public override Messages GetSendingEventMessage()
        {
            return Messages.EnviandoEventoInsucesso;
        }

        public override string Code
        {
            get { return "110190"; }
        }

        public override string Name
        {
            get { return "Insucesso do CT-e"; }
        }
    }
}
