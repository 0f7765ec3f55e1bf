/*
 * Roles a Way field can take; the values are implicit, from Group at 0 to Counter at 4.
 */
namespace JalvaTec.eForms.VO.Job
{
    public enum WayFieldType
    {
        Group, Filter, PrintSequence, Identify, Counter
    }
}
