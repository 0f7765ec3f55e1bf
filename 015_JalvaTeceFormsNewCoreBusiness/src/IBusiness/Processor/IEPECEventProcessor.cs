using System;
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// EPEC Event Processor, as AbstractEPECEventProcessor (015) implements it.
    /// </summary>
    public interface IEPECEventProcessor : IProcessor
    {
        string Code { get; }
        void Process();
        void Recovery(Exception ex);
    }
}
