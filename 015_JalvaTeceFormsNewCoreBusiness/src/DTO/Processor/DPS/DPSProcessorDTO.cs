/*
 * Each instance creates its own DCSManager at construction; a shallow Clone shares it.
 */
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.DPS
{
    public class DPSProcessorDTO : ProcessorDTO
    {
        public DCSManager DCSManager = new DCSManager();
    }
}
