using System;
using System.Threading;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Abort Processor, as AbstractAbortProcessor (015) implements it.
    /// </summary>
    public interface IAbortProcessor : IProcessor
    {
        void Abort();
        void Process();
        void Recovery();
    }
}
