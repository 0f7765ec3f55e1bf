using System;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cold Send Nullify Processor, as AbstractColdSendNullifyProcessor (015) implements it.
    /// </summary>
    public interface IColdSendNullifyProcessor : IProcessor
    {
        ColdInstanceVO GetColdProcessorInstance();
    }
}
