using System;
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Multi Modal Event Processor, as AbstractMultiModalEventProcessor (015) implements it.
    /// </summary>
    public interface IMultiModalEventProcessor : IProcessor
    {
        string Code { get; }
        void ProcessMultiModalEvent();
        void Process();
    }
}
