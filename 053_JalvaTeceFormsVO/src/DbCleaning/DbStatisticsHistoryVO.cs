/*
 * One statistics reading per database and table, with both the execution date and the update date
 * nullable.
 */
using System;

namespace JalvaTec.eForms.VO.DbCleaning
{
    public class DbStatisticsHistoryVO
    {
        public DateTime? ExcecutionDate { get; set; }

        public string DatabaseName { get; set; }

        public string TableName { get; set; }

        public string StatisticName { get; set; }

        public DateTime? UpdateDate { get; set; }
    }
}
