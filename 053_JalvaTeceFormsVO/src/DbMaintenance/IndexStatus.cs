/*
 * Index health levels from 1 to 3; no member has the value 0.
 */
namespace JalvaTec.eForms.VO.DbMaintenance
{
    public enum IndexStatus
    {
        Normal = 1,
        Warning = 2,
        Critical = 3
    }
}
