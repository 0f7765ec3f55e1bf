using System;
using System.Threading;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cold Update Processor, as ColdUpdateProcessor (015) implements it.
    /// </summary>
    public interface IColdUpdateProcessor : IProcessor
    {
        bool AllowUpdate();
    }
}
