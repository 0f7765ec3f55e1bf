/*
 * Filter bounding a column between MinValue and MaxValue, typed as object so any database type
 * fits; both start null.
 */
using System.Data;

namespace JalvaTec.eForms.VO.ExportCold
{
    public class ExportRangeFilterVO : ExportFilterVO
    {
        public ExportRangeFilterVO(string columnName, DbType type)
        {
            ColumnName = columnName;
            DbType = type;
        }

        public object MinValue { get; set; }

        public object MaxValue { get; set; }
    }
}
