/*
 * Stores and reads rows of TBCOLDFILEGENERATORINSTANCE, turning each row into a
 * ColdFileGeneratorInstanceVO and back. Every method runs its SQL on the inherited dbConnection
 * and dbTransaction, so a whole call sequence shares whatever transaction the caller opened. When
 * a row is inserted, the next CONTROLID is computed first and written onto the instance, and the
 * new ID is read back after the insert. All reads go through FillColdFileGeneratorInstance, which
 * applies the Report-only defaults that the insert also writes.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Uses the provider's parameter prefix so the same SQL text works on every database that
    /// AbstractDAOImpl supports.
    /// </summary>
    public class AbstractColdFileGeneratorInstanceDAOImpl : AbstractDAOImpl, IColdFileGeneratorInstanceDAO
    {
        public void AddColdFileGeneratorInstance(ColdFileGeneratorInstanceVO instance)
        {
            // The statement depends on Kind: Report rows also get DOCLIMITBYREQUEST and
            // THREADREPORT, while other kinds leave those columns out.
            string sql = "";

            if (instance.Kind == ColdFileGeneratorFileType.Report)
            {
                // The Report insert always writes the literals 10000 and 5, not values taken from
                // the instance; FillColdFileGeneratorInstance falls back to the same numbers when
                // it reads NULL.
                sql = @"INSERT INTO TBCOLDFILEGENERATORINSTANCE (NAME, KIND, SERVICENAME, CONTROLID, REGISTERED, SERVERNAME, THREADCOUNT, DOCLIMITBYREQUEST, THREADREPORT) 
                           VALUES ({0}NAME, {0}KIND, {0}SERVICENAME, {0}CONTROLID, {0}REGISTERED, {0}SERVERNAME, {0}THREADCOUNT, 10000, 5)";
            }
            else
            {
                sql = @"INSERT INTO TBCOLDFILEGENERATORINSTANCE (NAME, KIND, SERVICENAME, CONTROLID, REGISTERED, SERVERNAME, THREADCOUNT) 
                           VALUES ({0}NAME, {0}KIND, {0}SERVICENAME, {0}CONTROLID, {0}REGISTERED, {0}SERVERNAME, {0}THREADCOUNT)";
            }

            // Each {0} becomes the provider's prefix, so {0}NAME becomes a parameter marker that
            // matches the "NAME" entry added below.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NAME", instance.Name);
            // Kind is stored as a number from GetHashCode and read back by casting that number to
            // ColdFileGeneratorFileType, so the two conversions must stay matched.
            parameters.Add("KIND", instance.Kind.GetHashCode());
            parameters.Add("SERVICENAME", instance.ServiceName);
            // The control id is taken inside the same transaction and written onto the instance
            // before the insert, so it stays set on the object even if the insert then throws.
            instance.ControlId = GetNextControlId();
            parameters.Add("CONTROLID", instance.ControlId);
            // REGISTERED is stored as 1 or 0; reads convert it back with Convert.ToBoolean, and
            // FindAllColdServerIdentifications filters on the value 1.
            parameters.Add("REGISTERED", instance.Registered ? 1 : 0);
            parameters.Add("SERVERNAME", instance.ServerName);
            parameters.Add("THREADCOUNT", instance.ThreadCount);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            // The identity is read only after the insert, on the same connection and transaction,
            // so the two calls must stay in this order.
            instance.Id = dbProvider.GetIdentity("TBCOLDFILEGENERATORINSTANCE", dbConnection, dbTransaction);
        }

        /// <summary>
        /// Returns one more than the table's largest CONTROLID. For example, with 3 and 7 in the
        /// table it returns 8; on an empty table MAX gives NULL and the result is 1.
        /// </summary>
        public long GetNextControlId()
        {
            string sql = "SELECT MAX(CONTROLID) FROM TBCOLDFILEGENERATORINSTANCE";
            object val = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            return val != null && val != DBNull.Value ? Convert.ToInt64(val) + 1 : 1;
        }

        public void UpdateColdFileGeneratorInstance(ColdFileGeneratorInstanceVO instance)
        {
            // CONTROLID is not in the SET list, so an instance keeps the control id it got when
            // inserted. DOCLIMITBYREQUEST and THREADREPORT are not changed here either.
            string sql = @"UPDATE TBCOLDFILEGENERATORINSTANCE SET 
                                NAME = {0}NAME, 
                                KIND = {0}KIND, 
                                SERVICENAME = {0}SERVICENAME, 
                                REGISTERED = {0}REGISTERED, 
                                SERVERNAME = {0}SERVERNAME,
                                THREADCOUNT = {0}THREADCOUNT
                            WHERE ID = {0}ID";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NAME", instance.Name);
            parameters.Add("KIND", instance.Kind.GetHashCode());
            parameters.Add("SERVICENAME", instance.ServiceName);
            parameters.Add("REGISTERED", instance.Registered ? 1 : 0);
            parameters.Add("SERVERNAME", instance.ServerName);
            parameters.Add("THREADCOUNT", instance.ThreadCount);
            parameters.Add("ID", instance.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public void RemoveColdFileGeneratorInstance(long id)
        {
            // The id is a long, so it is written straight into the SQL text without a parameter.
            string sql = "DELETE FROM TBCOLDFILEGENERATORINSTANCE WHERE ID = " + id.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public List<ColdFileGeneratorInstanceVO> FindAllColdFileGeneratorInstances()
        {
            string sql = "SELECT * FROM TBCOLDFILEGENERATORINSTANCE";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            List<ColdFileGeneratorInstanceVO> instances = new List<ColdFileGeneratorInstanceVO>();

            // An empty table gives an empty list, not null.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ColdFileGeneratorInstanceVO instance = new ColdFileGeneratorInstanceVO();
                FillColdFileGeneratorInstance(dr, instance);
                instances.Add(instance);
            }

            return instances;
        }

        public List<ColdFileGeneratorInstanceVO> FindColdFileGeneratorInstancesByServerName(string serverName)
        {
            string sql = "SELECT * FROM TBCOLDFILEGENERATORINSTANCE WHERE SERVERNAME = {0}SERVNAME";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The parameter is named SERVNAME, not SERVERNAME, and it has to match the {0}SERVNAME
            // placeholder above.
            parameters.Add("SERVNAME", serverName);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<ColdFileGeneratorInstanceVO> instances = new List<ColdFileGeneratorInstanceVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ColdFileGeneratorInstanceVO instance = new ColdFileGeneratorInstanceVO();
                FillColdFileGeneratorInstance(dr, instance);
                instances.Add(instance);
            }

            return instances;
        }

        public ColdFileGeneratorInstanceVO FindColdFileGeneratorInstanceById(long id)
        {
            string sql = "SELECT * FROM TBCOLDFILEGENERATORINSTANCE WHERE ID = {0}ID";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("ID", id);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // Returns null when no row has this ID; otherwise it uses only the first row.
            if (ds.Tables[0].Rows.Count < 1)
                return null;

            ColdFileGeneratorInstanceVO instance = new ColdFileGeneratorInstanceVO();
            FillColdFileGeneratorInstance(ds.Tables[0].Rows[0], instance);
            return instance;
        }

        public ColdFileGeneratorInstanceVO FindColdFileGeneratorInstanceByControlId(long controlId)
        {
            string sql = "SELECT * FROM TBCOLDFILEGENERATORINSTANCE WHERE CONTROLID = {0}CONTROLID";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("CONTROLID", controlId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // If no row has this control id the result is null; if several do, only the first row
            // is returned.
            if (ds.Tables[0].Rows.Count < 1)
                return null;

            ColdFileGeneratorInstanceVO instance = new ColdFileGeneratorInstanceVO();
            FillColdFileGeneratorInstance(ds.Tables[0].Rows[0], instance);
            return instance;
        }

        public List<string> FindAllColdServerIdentifications(bool onlyRegistered)
        {
            // DISTINCT gives one entry per server name, however many instances that server runs.
            string sql = "SELECT DISTINCT SERVERNAME FROM TBCOLDFILEGENERATORINSTANCE";

            // When onlyRegistered is false, the filter is left off and servers with only
            // unregistered instances are returned too.
            if (onlyRegistered)
                sql += " WHERE REGISTERED = 1";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            List<string> servers = new List<string>();

            foreach (DataRow dr in ds.Tables[0].Rows)
                servers.Add(dr["SERVERNAME"].ToString());

            return servers;
        }

        /// <summary>
        /// Assumes the row has every column it reads. The Report-only columns are read only when
        /// Kind is Report, so rows of other kinds never touch them.
        /// </summary>
        private void FillColdFileGeneratorInstance(DataRow dr, ColdFileGeneratorInstanceVO instance)
        {
            instance.Id = Convert.ToInt64(dr["ID"]);
            instance.Name = Convert.ToString(dr["NAME"]);
            instance.Kind = (ColdFileGeneratorFileType)Convert.ToInt32(dr["KIND"]);
            instance.ServiceName = Convert.ToString(dr["SERVICENAME"]);
            instance.ControlId = Convert.ToInt64(dr["CONTROLID"]);
            instance.Registered = Convert.ToBoolean(dr["REGISTERED"]);
            instance.ServerName = Convert.ToString(dr["SERVERNAME"]);
            instance.ThreadCount = Convert.ToInt32(dr["THREADCOUNT"]);
            if (instance.Kind == ColdFileGeneratorFileType.Report)
            {
                // A NULL limit becomes 10000 and a NULL thread count becomes 5, the same values
                // the Report insert writes.
                instance.DocLimitByRequest = (dr["DOCLIMITBYREQUEST"] != DBNull.Value ? Convert.ToInt32(dr["DOCLIMITBYREQUEST"]) : 10000);
                instance.ThreadReport = (dr["THREADREPORT"] != DBNull.Value ? Convert.ToInt32(dr["THREADREPORT"]) : 5);
            }
        }
    }
}
