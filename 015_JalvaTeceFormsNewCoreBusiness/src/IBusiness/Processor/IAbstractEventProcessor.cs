using System;
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Abstract Event Processor, as AbstractEventProcessor (015) implements it.
    /// </summary>
    public interface IAbstractEventProcessor : IProcessor
    {
        string Code { get; }
        void ProcessEvent();
        void Process();
    }
}
