/*
 * Reads the next value of the sequence named tableName plus "_SEQ". FIRST 1 over SYSSEQUENCES
 * makes the query return exactly one value.
 */
using System.Data;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Core.DAL;

// ReSharper disable once CheckNamespace
namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxEntryDestConsultDAOImpl : AbstractEntryDestConsultDAOImpl
    {
        public override long GetNewConsultId(string tableName)
        {
            string sqlQuery = $@"SELECT FIRST 1 {tableName}_SEQ.NEXTVAL FROM SYSSEQUENCES";
            
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery);
            return GetLong(result);
        }
    }
}
