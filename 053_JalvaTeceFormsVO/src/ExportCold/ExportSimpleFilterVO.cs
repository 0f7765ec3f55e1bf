/*
 * Filter comparing one column with a single string value, with all three parts set at construction
 * and still changeable.
 */
using System.Data;

namespace JalvaTec.eForms.VO.ExportCold
{
    public class ExportSimpleFilterVO : ExportFilterVO
    {
        public ExportSimpleFilterVO(string columnName, string value, DbType type)
        {
            ColumnName = columnName;
            Value = value;
            DbType = type;
        }

        public string Value { get; set; }

    }
}
