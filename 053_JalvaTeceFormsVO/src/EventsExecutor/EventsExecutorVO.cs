/*
 * Thread job settings for events execution that add no members of their own.
 */
namespace JalvaTec.eForms.VO.EventsExecutor
{
    public class EventsExecutorVO : ThreadJob.ThreadTORRELIOJobVO
    {
        public EventsExecutorVO()
        {
        }
    }
}
