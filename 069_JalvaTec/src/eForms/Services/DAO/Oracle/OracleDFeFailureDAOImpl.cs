/*
 * Oracle failure data access that supplies only the query for failure records of one CNPJ, status
 * and kind, last consulted no later than a given time and started within the past two days.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleDFeFailureDAOImpl : AbstractDFeFailureDAOImpl
    {
        protected override string GetDocumentoToProcessQuery()
        {
            var sql = @"SELECT * FROM TBDFENSUFAILURE 
                           WHERE 
                               CNPJBASE = {0}CNPJBASE AND
                               CNPJORDEM = {0}CNPJORDEM AND
                               CNPJDV = {0}CNPJDV AND
                               STATUS = {0}STATUS AND 
                               LASTCONSULTATION <= {0}LASTCONSULTATION AND
                               KIND = {0}KIND AND
                               STARTDATE >= ( SYSDATE - 2)";

            // Each {0} becomes the provider's parameter prefix, so the values bind as named
            // parameters.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            return sql;
        }
    }
}
