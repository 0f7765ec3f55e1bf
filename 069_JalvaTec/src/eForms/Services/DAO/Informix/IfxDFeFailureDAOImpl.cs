/*
 * Supplies the Informix query the inherited base uses to pick rows of TBDFENSUFAILURE. A row is
 * picked when it matches one CNPJ split into base, order and check digit, plus a status and a
 * kind, has a last consultation at or before a given value, and has a start date within the last
 * two days.
 */
#region References

using System;
using JalvaTec.eForms.Services.DAO.Core;

#endregion

namespace JalvaTec.eForms.Services.DAO.Informix
{

	public class IfxDFeFailureDAOImpl : AbstractDFeFailureDAOImpl
	{
        protected override string GetDocumentoToProcessQuery()
        {
			String querySql = @"SELECT * FROM TBDFENSUFAILURE 
                           WHERE 
                               CNPJBASE = {0}CNPJBASE AND
                               CNPJORDEM = {0}CNPJORDEM AND
                               CNPJDV = {0}CNPJDV AND
                               STATUS = {0}STATUS AND 
                               LASTCONSULTATION <= {0}LASTCONSULTATION AND
                               KIND = {0}KIND AND
                               STARTDATE >= (TODAY - 2)";

			// Each {0} becomes the provider's parameter prefix, so every placeholder turns into a
			// named parameter such as the prefix followed by CNPJBASE.
			querySql = string.Format(querySql, this.dbProvider.DBParameterPrefix());

            return querySql;
        }
    }
}
