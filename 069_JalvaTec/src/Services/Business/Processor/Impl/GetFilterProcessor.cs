/*
 * Provides a processor named "GetFilter" on the shared processor base, whose Process and Recovery
 * methods return at once without doing anything.
 */
using JalvaTec.Services.Business.Processor.Core;
using System;

namespace JalvaTec.Services.Business.Processor.Impl {
    public class GetFilterProcessor : AbstractProcessor, IProcessor {

        public GetFilterProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process() { }

        public void Recovery(Exception ex) { }

        public string Name {
            get { return "GetFilter"; }
        }
    }
}
