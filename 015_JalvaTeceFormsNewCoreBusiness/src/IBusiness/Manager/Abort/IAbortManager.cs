using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort
{
    /// <summary>
    /// Abort Manager, as AbortManager (015) implements it.
    /// </summary>
    public interface IAbortManager
    {
        bool Abort(IProcessor processor, ProcessorEnum processorType);
    }
}
