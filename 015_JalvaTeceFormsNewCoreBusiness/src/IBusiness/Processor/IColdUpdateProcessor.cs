using System;
using System.Threading;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cold Update Processor, as ColdUpdateProcessor (015) implements it.
    /// </summary>
    public interface IColdUpdateProcessor : IProcessor
    {
        bool AllowUpdate();
        void Process();
        void Recovery(Exception ex);
        string Name { get; }
    }
}
