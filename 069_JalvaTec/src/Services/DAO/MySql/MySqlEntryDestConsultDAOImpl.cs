using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the DestConsult DAO: the shared SQL of AbstractEntryDestConsultDAOImpl,
    /// with the consultation ids drawn from the sequence named after the table plus _SEQ.
    /// </summary>
    public class MySqlEntryDestConsultDAOImpl : AbstractEntryDestConsultDAOImpl
    {
        public override long GetNewConsultId(string tableName)
        {
            // An identifier cannot be bound as a parameter, so only plain names are accepted.
            if (tableName == null || !Regex.IsMatch(tableName, "^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Invalid table name.", nameof(tableName));

            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(" + tableName + "_SEQ)"));
        }
    }
}
