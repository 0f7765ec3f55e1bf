/*
 * Pairs a URL string with a processor in a public-field holder.
 */
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.Util
{
    public class ProcessorError
    {
        public string URL;
        public IProcessor Processor;
    }
}
