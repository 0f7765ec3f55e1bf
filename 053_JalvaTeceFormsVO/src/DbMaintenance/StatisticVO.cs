/*
 * Status compares the current time with StatisticDate plus 14 days, so both StatisticDate and
 * Table must be set before it is read. A statistic 20 days old on a non-critical table reads
 * Warning, on a critical one Critical, and one exactly 14 days old still reads Normal.
 */
using System;

namespace JalvaTec.eForms.VO.DbMaintenance
{
    public class StatisticVO : Entity
    {
        public string Name { get; set; }

        public TableVO Table { get; set; }

        public DateTime? StatisticDate { get; set; }

        public StatisticStatus Status
        {
            get { return DateTime.Now > StatisticDate.Value.AddDays(14) ?
                         (Table.Critical ?
                          StatisticStatus.Critical : StatisticStatus.Warning) :
                         StatisticStatus.Normal; }
        }
    }
}
