/*
 * Stores and loads entry instance records in TBENTRYINSTANCE, and keeps track of which
 * TBENTRYEXECUTOR rows point to an instance through their ENTRYINSTANCEID column. Every statement
 * runs on the inherited dbConnection and dbTransaction, so the reads and writes here all belong to
 * that transaction. Inserting first gives the instance a ControlId one above the current maximum,
 * then reads back its database Id. Updating rewrites the executor links, and removal is refused
 * while any executor still links to the instance. The finders share one column list and
 * FillEntryInstance, and return null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.Services.DAO;
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.EntryExecutor;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractEntryInstanceDAOImpl : AbstractDAOImpl, IEntryInstanceDAO
    {
        /** Encapsulamento da chamada ao SQL para a tabela TBENTRYINSTANCE
        * @param instance Representação do objeto de negócio.
        */ 
        public void AddEntryInstance(EntryInstanceVO instance)
        {
            // The {0} placeholders are replaced with the provider's parameter prefix below, so the
            // same text works with each provider's parameter syntax.
            String sql = "INSERT INTO TBENTRYINSTANCE (NAME, SERVICENAME, REGISTERED, CONTROLID) " +
                         "VALUES ({0}NAME, {0}SERVICENAME, {0}REGISTERED, {0}CONTROLID)";

            sql = String.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NAME", instance.Name);
            parameters.Add("SERVICENAME", instance.ServiceName);
            // The boolean is stored as 1 or 0; FillEntryInstance turns it back with
            // Convert.ToBoolean.
            parameters.Add("REGISTERED", instance.Registered ? 1 : 0);
            // The new ControlId is written onto the passed object before the insert, so the caller
            // sees it even without reloading.
            instance.ControlId = GetNextControlId();
            parameters.Add("CONTROLID", instance.ControlId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, 
                CommandType.Text, sql, parameters, false);

            // The generated Id is read on the same connection and transaction as the insert and
            // stored on the caller's object.
            instance.Id = dbProvider.GetIdentity("TBENTRYINSTANCE", dbConnection, dbTransaction);
        }

        /*
         * Este método deve ser invocado dentro de uma s.transaction que está bloqueando toda tabela
         * Para impedir registros com a mesma chave
         */ 
        public long GetNextControlId()
        {
            String sql = "SELECT MAX(CONTROLID) FROM TBENTRYINSTANCE";

            Object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            // An empty table makes MAX return NULL, so numbering starts at 1; if the current
            // maximum is 7, the result is 8.
            if ((obj == null) || (obj == DBNull.Value))
                return 1;

            return Convert.ToInt64(obj) + 1;
        }
        
        /** Encapsulamento da chamada ao SQL para a tabela TBENTRYINSTANCE para atualizar os valores
         * @param instance Representação do objeto de negócio.
         */
        public void UpdateEntryInstance(EntryInstanceVO instance)
        {
            String sql = "UPDATE TBENTRYINSTANCE " +
                         "SET NAME = {0}NAME, SERVICENAME = {0}SERVICENAME, REGISTERED = {0}REGISTERED " +
                         "WHERE ID = {0}ID"; 

            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NAME", instance.Name);
            parameters.Add("SERVICENAME", instance.ServiceName);
            parameters.Add("REGISTERED", instance.Registered ? 1 : 0);
            parameters.Add("ID", instance.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            // All links to this instance are cleared first, so executors that are no longer in
            // EntryExecutors end up unlinked.
            sql = "UPDATE TBENTRYEXECUTOR SET ENTRYINSTANCEID = NULL WHERE ENTRYINSTANCEID = " + instance.Id;

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            // This guard matters because with an empty list subIds stays empty, and Remove(-1)
            // would throw.
            if (instance.EntryExecutors.Count > 0)
            {
                string subIds = "";

                foreach (EntryExecutorVO executor in instance.EntryExecutors)
                    subIds += executor.id + ",";

                // This strips the trailing comma, so executors 3 and 5 give "3,5," and then "3,5".
                subIds = subIds.Remove(subIds.Length - 1);

                sql = String.Format("UPDATE TBENTRYEXECUTOR SET ENTRYINSTANCEID = {0} WHERE ID IN ({1})", instance.Id, subIds);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
                
        }

        public void RemoveEntryInstance(long id)
        {
            // This counts the executors that still reference the instance, which decides whether
            // the delete may go ahead.
            String sql = "SELECT COUNT(*) FROM TBENTRYEXECUTOR WHERE ENTRYINSTANCEID = " + id;

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql));

            // The exception is thrown before any delete runs, so a linked instance is left
            // unchanged.
            if (count > 0)
                throw new BusinessException("Não é possível excluir a instância selecionada pois está vinculada a um ou mais executores.");

            String tbEntryExecSql = "DELETE FROM TBENTRYINSTANCE WHERE ID = " + id;

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, tbEntryExecSql);
        }

        public List<EntryInstanceVO> FindAllEntryInstances()
        {
            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID FROM TBENTRYINSTANCE";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            List<EntryInstanceVO> result = new List<EntryInstanceVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                EntryInstanceVO instance = new EntryInstanceVO();
                // Each row is mapped through the same helper the single-row finders use.
                this.FillEntryInstance(dr, instance);
                result.Add(instance);
            }

            return result;
        }

        /// <summary>
        /// This copies one result row into the value object and expects the column names from the
        /// shared SELECT list. A null NAME or SERVICENAME becomes an empty string through
        /// Convert.ToString.
        /// </summary>
        private void FillEntryInstance(DataRow dr, EntryInstanceVO instance)
        {
            instance.Id = Convert.ToInt64(dr["ID"]);
            instance.Name = Convert.ToString(dr["NAME"]);
            instance.Registered = Convert.ToBoolean(dr["REGISTERED"]);
            instance.ServiceName = Convert.ToString(dr["SERVICENAME"]);
            instance.ControlId = Convert.ToInt64(dr["CONTROLID"]);
        }

        public EntryInstanceVO FindEntryInstanceById(long id)
        {
            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID FROM TBENTRYINSTANCE WHERE ID = " + id;

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // The method returns null when no row has that Id.
            if (ds.Tables[0].Rows.Count < 1)
                return null;

            EntryInstanceVO result = new EntryInstanceVO();

            // Only the first row is read; if several rows matched, the rest are ignored.
            FillEntryInstance(ds.Tables[0].Rows[0], result);

            return result;   
        }

        public EntryInstanceVO FindEntryInstanceByControlId(long controlId)
        {
            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID FROM TBENTRYINSTANCE WHERE CONTROLID = " + controlId;

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            EntryInstanceVO result = new EntryInstanceVO();

            // If several rows share the same CONTROLID, only the first one returned is used.
            FillEntryInstance(ds.Tables[0].Rows[0], result);

            return result;
        }

        public EntryInstanceVO FindEntryInstanceByExecutorId(long executorId)
        {
            // The subquery takes the executor's ENTRYINSTANCEID. If the executor does not exist or
            // has no link, no instance row matches and the method returns null.
            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID FROM TBENTRYINSTANCE WHERE ID = " +
                         "(SELECT ENTRYINSTANCEID FROM TBENTRYEXECUTOR WHERE ID = {0})";

            sql = String.Format(sql, executorId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql); 

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            EntryInstanceVO result = new EntryInstanceVO();

            FillEntryInstance(ds.Tables[0].Rows[0], result);

            return result;
        }

        public EntryInstanceVO FindEntryInstanceByServiceName(string serviceName)
        {
            // A null service name is treated as empty, and each single quote is doubled so that
            // the name stays inside the SQL string literal.
            string safeServiceName = (serviceName ?? "").Replace("'", "''");

            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID FROM TBENTRYINSTANCE WHERE SERVICENAME = '" + safeServiceName + "'";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            EntryInstanceVO result = new EntryInstanceVO();

            // Only the first row with this service name is mapped into the result.
            FillEntryInstance(ds.Tables[0].Rows[0], result);

            return result; 
        }
    }
}
