using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the DFeFailure DAO: the shared SQL of AbstractDFeFailureDAOImpl, with the
    /// two-day window in MariaDB's date functions where the shared form uses DATEADD and GETDATE.
    /// </summary>
    public class MySqlDFeFailureDAOImpl : AbstractDFeFailureDAOImpl
    {
        protected override string GetDocumentoToProcessQuery()
        {
            string selectQuery = @"SELECT * FROM TBDFENSUFAILURE 
                           WHERE 
                               CNPJBASE = {0}CNPJBASE AND
                               CNPJORDEM = {0}CNPJORDEM AND
                               CNPJDV = {0}CNPJDV AND
                               STATUS = {0}STATUS AND 
                               LASTCONSULTATION <= {0}LASTCONSULTATION AND
                               KIND = {0}KIND AND
                               STARTDATE >= NOW() - INTERVAL 2 DAY";

            return string.Format(selectQuery, dbProvider.DBParameterPrefix());
        }
    }
}
