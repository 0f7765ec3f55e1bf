/*
 * Five field roles numbered zero to four by declaration order; Group is the default.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum WayFieldType
    {
        Group,
        Filter,
        PrintSequence,
        Identify,
        Counter
    }
}
