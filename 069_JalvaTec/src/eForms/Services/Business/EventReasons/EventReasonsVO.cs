/*
 * Plain data holder for one event reason: its id, kind, name and message text.
 */
namespace JalvaTec.eForms.Services.Business.EventReasons
{
    public class EventReasonsVO
    {
        public long Id { get; set; }
        public TypeEventReasonEnum Kind { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
    }
}
