/*
 * Processor state for an event: the event type, its sequence number and its id.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using System;

namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.Event
{
    public class EventProcessorDTO : ProcessorDTO
    {
        public EventEnum EventType { get; set; }

        /// <summary>
        /// Int16 caps the sequence number at 32767.
        /// </summary>
        public Int16 EventSequentialNumber { get; set; }

        public int EventId { get; set; }
    }
}
