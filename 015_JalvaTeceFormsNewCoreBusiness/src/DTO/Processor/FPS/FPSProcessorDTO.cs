/*
 * Each instance creates its own DCSManager at construction; a shallow Clone shares it.
 */
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.FPS
{
    public class FPSProcessorDTO : ProcessorDTO
    {
        public DCSManager DCSManager = new DCSManager();
    }
}
