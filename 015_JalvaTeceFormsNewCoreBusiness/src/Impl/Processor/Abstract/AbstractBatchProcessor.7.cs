using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract partial class AbstractBatchProcessor : AbstractProcessor, IBatchProcessor
    {
    }

}
