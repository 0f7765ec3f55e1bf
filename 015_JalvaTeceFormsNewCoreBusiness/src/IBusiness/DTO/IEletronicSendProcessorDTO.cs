/*
 * Extends the processor DTO with electronic-send state: the XML for each send stage, the lot ID
 * and date, timestamps for queueing and retries, and flags for lot lookup results.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO
{
    /// <summary>
    /// Eletronic Send ProcessorDTO, as EletronicSendProcessorDTO (015) implements it.
    /// </summary>
    public interface IEletronicSendProcessorDTO : IProcessorDTO
    {
        bool SchemaValidated { get; set; }
        DateTime LotDate { get; set; }
        DateTime LastReceptionFailMessage { get; set; }
        /// <summary>
        /// This counter is an int, unlike the byte CountReSend on IProcessorDTO.
        /// </summary>
        int AttemptConsultingCount { get; set; }
        List<string> IdentifyList { get; set; }
        IDictionary<string, IProcessor> DicProcessors { get; set; }
        string eReceptionXml { get; set; }
        string eCancelXml { get; set; }
        string eConsultXml { get; set; }
        string eLotXml { get; set; }
        string LotID { get; set; }
        bool LotNotFound { get; set; }
        bool LotInProcessing { get; set; }
        DateTime LastSend { get; set; }
        DateTime StartDateReQueue { get; set; }
        DateTime LastDateSetMessageInProcessing { get; set; }
        bool Sended { get; set; }
        /// <summary>
        /// Hides IProcessorDTO.FirstTimeExecution; both interfaces reach the same value only if one
        /// public property implements both.
        /// </summary>
        DateTime FirstTimeExecution { get; set; }
    }
}
