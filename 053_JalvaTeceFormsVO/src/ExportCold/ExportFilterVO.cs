/*
 * Base of the export filters: a column name and its database type.
 */
using System.Data;

namespace JalvaTec.eForms.VO.ExportCold
{
    public class ExportFilterVO
    {
        public string ColumnName { get; set; }

        public DbType DbType { get; set; }
        
    }
}
