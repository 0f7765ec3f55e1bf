/*
 * Filter on a CNPJ column that holds two lists, full CNPJs and CNPJ roots, both created empty so
 * values can be added at once.
 */
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.VO.ExportCold
{
    public class ExportCnpjFilterVO : ExportFilterVO
    {
        public ExportCnpjFilterVO(string columnName, DbType type)
        {
            ColumnName = columnName;
            DbType = type;
            Cnpjs = new List<string>();
            CnpjsRaiz = new List<string>();
        }

        public List<string> Cnpjs { get; set; }

        public List<string> CnpjsRaiz { get; set; }
    }
}
