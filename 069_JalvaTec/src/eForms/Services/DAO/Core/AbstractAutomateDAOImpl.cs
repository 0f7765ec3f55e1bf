/*
 * Writes, lists and deletes TBAUTOMATE rows keyed by an instance id, using the connection and
 * transaction inherited from AbstractDAOImpl. Each query carries {0} placeholders that
 * string.Format replaces with the provider's parameter prefix, so the parameter names added
 * afterwards match the SQL text. Insert adds rows, FindDocumentsToGnerateNew reads back all rows
 * of one instance, and Delete removes rows by their ID.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractAutomateDAOImpl : AbstractDAOImpl, IAutomateDAO
    {
        #region IAutomateDAO Members
        public void Insert(long instanceId, long processDataId, bool keepNumericValues, int type, string xJust, bool forceEpec)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            string query;

            // Only the pair of type 0 with a null or empty xJust takes the short form, which
            // leaves TYPE, XJUST and FORCEEPEC out of the statement; any other type, or any
            // non-empty xJust, writes all six columns.
            if (type == 0 && string.IsNullOrEmpty(xJust))
            {
                query = "INSERT INTO TBAUTOMATE (INSTANCEID, PROCESSDATAID, KEEPNUMERICVALUES) VALUES ({0}INSTANCEID, {0}PROCESSDATAID, {0}KEEPNUMERICVALUES)";
                query = string.Format(query, dbProvider.DBParameterPrefix());

                parameters.Add("INSTANCEID", instanceId);
                parameters.Add("PROCESSDATAID", processDataId);
                // The flag is stored as the integer 1 or 0, while forceEpec below is passed as a
                // bool as it stands.
                parameters.Add("KEEPNUMERICVALUES", keepNumericValues ? 1 : 0);
            }
            else
            {
                query = "INSERT INTO TBAUTOMATE (INSTANCEID, PROCESSDATAID, KEEPNUMERICVALUES, TYPE, XJUST, FORCEEPEC) VALUES ({0}INSTANCEID, {0}PROCESSDATAID, {0}KEEPNUMERICVALUES, {0}TYPE, {0}XJUST, {0}FORCEEPEC)";
                query = string.Format(query, dbProvider.DBParameterPrefix());

                parameters.Add("INSTANCEID", instanceId);
                parameters.Add("PROCESSDATAID", processDataId);
                parameters.Add("KEEPNUMERICVALUES", keepNumericValues ? 1 : 0);
                parameters.Add("TYPE", type);
                parameters.Add("XJUST", xJust);
                parameters.Add("FORCEEPEC", forceEpec);
            }
            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            query,
                                            parameters,
                                            false);
        }

        /// <summary>
        /// Returns every TBAUTOMATE row of the given instance, ordered by ID, in a DataSet whose
        /// first table holds the ID, PROCESSDATAID, KEEPNUMERICVALUES, DOCUMENTNUMBER, SERIE, TYPE,
        /// XJUST and FORCEEPEC columns; the table has no rows when the instance has none.
        /// </summary>
        public DataSet FindDocumentsToGnerateNew(long connectorInstanceId)
        {
            var query = string.Format("SELECT ID, PROCESSDATAID, KEEPNUMERICVALUES, DOCUMENTNUMBER, SERIE, TYPE, XJUST, FORCEEPEC FROM TBAUTOMATE WHERE INSTANCEID = {0}INSTANCEID ORDER BY ID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("INSTANCEID", connectorInstanceId);

            return DataBaseHelper.ExecuteDataSet(dbConnection,
                                                    dbTransaction,
                                                   CommandType.Text,
                                                   query,
                                                   parameters);
        }

        /// <summary>
        /// Deletes the rows whose ID equals automateId; an id with no row deletes nothing.
        /// </summary>
        public void Delete(long automateId)
        {
            var query = @"DELETE FROM TBAUTOMATE WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("ID", automateId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            query,
                                            parameters,
                                            false);
        }

        #endregion IAutomateDAO Members
    }
}
