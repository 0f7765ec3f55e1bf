using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.Old
{
    /// <summary>
    /// Processor data of a print confirmation (forms receive) process, as DefaultExecutorManager recovers it:
    /// the printed file, the moment of printing, the process kind that awaits the confirmation, and the
    /// forms connection it went to (IReceivePrintProcessDTO).
    /// </summary>
    public class ReceivePrintProcessorDTO : ProcessorDTO, IReceivePrintProcessDTO
    {
        public string EpecFileName { get; set; }
        public DateTime PrintDate { get; set; }
        public ProcessorEnum AwaitingConfirmationKind { get; set; }

        long IReceivePrintProcessDTO.ConnectionID
        {
            get { return ConnectionID; }
            set { ConnectionID = (int)value; }
        }
        public string DestAddress { get; set; }
        public int Kind { get; set; }
        public DateTime StartDate { get; set; }
        public string FileIntegration { get; set; }
        public bool Integrated { get; set; }
        public IntegrationVO Integration { get; set; }
        public bool HasIntegration { get { return !string.IsNullOrEmpty(FileIntegration); } }
    }
}
