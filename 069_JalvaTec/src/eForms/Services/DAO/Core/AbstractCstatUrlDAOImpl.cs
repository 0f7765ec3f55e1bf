/*
 * Loads a map of cstat codes to URLs from a table the caller names, with one plain SELECT on the
 * inherited connection and transaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractCstatUrlDAOImpl : AbstractDAOImpl, ICstatUrlDAO
    {
        /// <summary>
        /// Recovers the cstat codes and URLs from the given table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>Dictionary containing cstat codes and URLs.</returns>
        public IDictionary<int, string> GetUrlFromDatabase(string tableName)
        {
            IDictionary<int, string> result = new Dictionary<int, string>();

            // The table name is appended to the SQL text rather than bound as a parameter.
            string sql = "SELECT CSTAT, URL FROM " + tableName;
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int cstat = Convert.ToInt32(row["CSTAT"]);
                string url = row["URL"].ToString();

                // Indexer assignment means a repeated CSTAT keeps the URL of the last row read
                // instead of throwing; an empty table yields an empty dictionary.
                result[cstat] = url;
            }

            return result;
        }

    }
}
