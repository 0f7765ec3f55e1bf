/*
 * Executor type for events; it adds nothing to ExecutorVO.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Event
{
    public class EventsExecutorVO : ExecutorVO
    {
    }
}
