/*
 * Adds a CPF column and a CPF list to the CNPJ filter, so one filter carries both kinds of
 * identifier; the CPF list starts empty.
 */
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.VO.ExportCold
{
    public class ExportCnpjCpfFilterVO : ExportCnpjFilterVO
    {
        public ExportCnpjCpfFilterVO(string cnpjColumnName, string cpfColumnName, DbType type)
            : base(cnpjColumnName, type)
        {
            CpfColumnName = cpfColumnName;
            Cpfs = new List<string>();
        }

        public string CpfColumnName { get; set; }

        public List<string> Cpfs { get; set; }

    }
}
