/*
 * Extends TorrelioJobVO with an executor reference, _executor, kept separate from the inherited
 * Executor.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    public class TorrelioDPSJobVO : TorrelioJobVO
    {
        public virtual JobExecutorVO _executor { get; set; }
    }
}
