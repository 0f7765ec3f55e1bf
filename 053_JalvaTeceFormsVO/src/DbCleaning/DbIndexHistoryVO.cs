/*
 * One fragmentation reading for a database, table and index at an execution date, with
 * fragmentation stored as a whole number.
 */
using System;

namespace JalvaTec.eForms.VO.DbCleaning
{
    public class DbIndexHistoryVO
    {
        public DateTime ExcecutionDate { get; set; }

        public string DatabaseName { get; set; }

        public string TableName { get; set; }

        public string IndexName { get; set; }

        public int Fragmentation { get; set; }
    }
}
