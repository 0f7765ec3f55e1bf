/*
 * Statistic health levels 1 to 3, matching IndexStatus; 0 names no member.
 */
namespace JalvaTec.eForms.VO.DbMaintenance
{
    public enum StatisticStatus
    {
        Normal = 1,
        Warning = 2,
        Critical = 3
    }
}
