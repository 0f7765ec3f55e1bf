/*
 * Filter matching one column against a list of string values; the constructor sets the column and
 * type and starts the list empty.
 */
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.VO.ExportCold
{
    public class ExportListFilterVO : ExportFilterVO
    {
        public ExportListFilterVO(string columnName, DbType type)
        {
            ColumnName = columnName;
            DbType = type;
            Values = new List<string>();
        }

        public List<string> Values { get; set; }

    }
}
