/*
 * Extends ProcessorVO with one public DCSManager field, created per instance.
 */
using JalvaTec.Services.Util;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class FPSProcessorVO : ProcessorVO
    {
        public DCSManager DCSManager = new DCSManager();
    }
}
