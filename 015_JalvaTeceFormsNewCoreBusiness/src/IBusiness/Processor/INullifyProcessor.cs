using System;
using System.Threading;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Nullify Processor, as AbstractNullifyProcessor (015) implements it.
    /// </summary>
    public interface INullifyProcessor : IProcessor
    {
        bool Nullify();
        void Process();
        void Recovery(Exception ex);
    }
}
