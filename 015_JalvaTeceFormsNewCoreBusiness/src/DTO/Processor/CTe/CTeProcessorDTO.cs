/*
 * Adds no members; it reuses the electronic-send processor state under its own type.
 */
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;

namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe
{
    public class CTeProcessorDTO : EletronicSendProcessorDTO
    {
    }
}
