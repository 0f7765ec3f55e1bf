/*
 * Handles TBCOLDINSTANCE rows as ColdInstanceVO objects and keeps the links from TBTHREADJOB and
 * TBENTRYEXECUTOR to those instances. An insert gives the instance the next CONTROLID and then
 * reads back its identity. An update rewrites the instance's columns and then rebuilds its job and
 * executor links from the lists on the object. A delete is refused while any job or executor still
 * points at the instance. HasRegisteredInstances looks instead at TBCOLDFILEGENERATORINSTANCE and
 * reports whether both document and report generators are registered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO;
using System.Linq;
using JalvaTec.Services.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.ColdInstance;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Every statement runs on the inherited dbConnection and dbTransaction, so the link rewrite in
    /// UpdateColdInstance commits or rolls back together with the caller's other work.
    /// </summary>
    public class AbstractColdInstanceDAOImpl : AbstractDAOImpl, IColdInstanceDAO
    {
        public void AddColdInstance(ColdInstanceVO instance)
        {
            string sql = "INSERT INTO TBCOLDINSTANCE (NAME, WORKPATH, SERVICENAME, REGISTERED, " 
                + "CONTROLID, CONFIGXML) VALUES ({0}NAME, {0}WORKPATH, {0}SERVICENAME, {0}REGISTERED, "
                + "{0}CONTROLID, {0}CONFIGXML)";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", instance.Name);
            parameters.Add("WORKPATH", instance.WorkPath);
            parameters.Add("SERVICENAME", instance.ServiceName);
            parameters.Add("REGISTERED", instance.Registered ? 1 : 0);

            // The control id is set on the instance before the insert runs, so it stays on the
            // object even if the insert throws.
            instance.ControlId = GetNextControlId();
            parameters.Add("CONTROLID", instance.ControlId);
            parameters.Add("CONFIGXML", instance.ConfigXml);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            // The identity is read after the insert on the same connection and transaction.
            // UpdateColdInstance later uses this ID as the link target.
            instance.Id = dbProvider.GetIdentity("TBCOLDINSTANCE", dbConnection, dbTransaction);
        }

        public long GetNextControlId()
        {
            // This works like the generator DAO's method but on TBCOLDINSTANCE: with a MAX of 4 it
            // returns 5, and on an empty table it returns 1.
            string sql = "SELECT MAX(CONTROLID) FROM TBCOLDINSTANCE";
            object val = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            return val != null && val != DBNull.Value ? Convert.ToInt64(val) + 1 : 1;
        }

        public void UpdateColdInstance(ColdInstanceVO instance)
        {
            // CONTROLID is not in the SET list, so an instance keeps the control id it got when
            // inserted.
            string sql = "UPDATE TBCOLDINSTANCE SET NAME = {0}NAME, WORKPATH = {0}WORKPATH, SERVICENAME = {0}SERVICENAME, REGISTERED = {0}REGISTERED, CONFIGXML = {0}CONFIGXML WHERE ID = {0}ID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", instance.Name);
            parameters.Add("WORKPATH", instance.WorkPath);
            parameters.Add("SERVICENAME", instance.ServiceName);
            parameters.Add("REGISTERED", instance.Registered ? 1 : 0);
            parameters.Add("CONFIGXML", instance.ConfigXml);
            parameters.Add("ID", instance.Id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            // Links are rewritten, not merged: every job pointing at this instance is unlinked
            // first, then the lists below relink theirs. A job left out of the lists ends up
            // unlinked, and a listed job that pointed at another instance moves here.
            // ThreadTorrelioJobs and EventsExecutor both target TBTHREADJOB, so this single clear
            // must run before both of them; clearing between them would drop the first list's
            // links.
            sql = "UPDATE TBTHREADJOB SET COLDINSTANCEID = NULL WHERE COLDINSTANCEID = " + instance.Id.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            // Each list must be non-null. An empty list skips its statement, which also keeps an
            // empty "IN ()" out of the SQL.
            if (instance.ThreadTorrelioJobs.Count > 0)
            {
                // The job ids are joined into the IN list; for example, jobs 3 and 9 with instance
                // 12 give "SET COLDINSTANCEID = 12 WHERE ID IN (3,9)".
                string strIds = string.Join(",", instance.ThreadTorrelioJobs.Select(x => x.id));
                sql = string.Format("UPDATE TBTHREADJOB SET COLDINSTANCEID = {0} WHERE ID IN ({1})", instance.Id, strIds);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }

            if (instance.EventsExecutor.Count > 0)
            {
                string strIds = string.Join(",", instance.EventsExecutor.Select(x => x.id));
                sql = string.Format("UPDATE TBTHREADJOB SET COLDINSTANCEID = {0} WHERE ID IN ({1})", instance.Id, strIds);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }

            // TBENTRYEXECUTOR follows the same clear-then-relink rule, with its own clear run just
            // before its own list.
            sql = "UPDATE TBENTRYEXECUTOR SET COLDINSTANCEID = NULL WHERE COLDINSTANCEID = " + instance.Id.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            if (instance.EntryExecutors.Count > 0)
            {
                string strIds = string.Join(",", instance.EntryExecutors.Select(x => x.id));
                sql = string.Format("UPDATE TBENTRYEXECUTOR SET COLDINSTANCEID = {0} WHERE ID IN ({1})", instance.Id, strIds);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
        }

        public void RemoveColdInstance(long id)
        {
            // Deletion is refused while any thread job still references the instance. To free it
            // first, call UpdateColdInstance with empty lists, which clears those links.
            string sql = "SELECT COUNT(*) FROM TBTHREADJOB WHERE COLDINSTANCEID = " + id.ToString();
            int rowCnt = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql));
            if (rowCnt > 0)
                throw new BusinessException("Não é possível excluir a instância selecionada pois está vinculada a um ou mais executores.");

            // The same guard applies to entry executors, and it throws the same BusinessException
            // message.
            sql = "SELECT COUNT(*) FROM TBENTRYEXECUTOR WHERE COLDINSTANCEID = " + id.ToString();
            rowCnt = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql));
            if (rowCnt > 0)
                throw new BusinessException("Não é possível excluir a instância selecionada pois está vinculada a um ou mais executores.");

            // The delete runs only after both counts are zero.
            string sql2 = "DELETE FROM TBCOLDINSTANCE WHERE ID = " + id.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql2);
        }

        public List<ColdInstanceVO> FindAllColdInstances()
        {
            string sql = "SELECT * FROM TBCOLDINSTANCE";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            List<ColdInstanceVO> list = new List<ColdInstanceVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ColdInstanceVO instance = new ColdInstanceVO();
                FillColdInstance(dr, instance);
                list.Add(instance);
            }

            return list;
        }

        public ColdInstanceVO FindColdInstanceById(long id)
        {
            // Returns null when no row has this ID; otherwise it fills the instance from the first
            // row.
            string sql = "SELECT * FROM TBCOLDINSTANCE WHERE ID = " + id.ToString();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count < 1)
                return null;

            ColdInstanceVO instance = new ColdInstanceVO();
            FillColdInstance(ds.Tables[0].Rows[0], instance);
            return instance;
        }

        public ColdInstanceVO FindColdInstanceByControlId(long controlId)
        {
            string sql = "SELECT * FROM TBCOLDINSTANCE WHERE CONTROLID = " + controlId.ToString();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            ColdInstanceVO instance = new ColdInstanceVO();
            FillColdInstance(ds.Tables[0].Rows[0], instance);
            return instance;
        }

        public ColdInstanceVO FindColdInstanceByThreadJobId(long threadJobId)
        {
            // If the job does not exist or its COLDINSTANCEID is NULL, the subquery gives NULL,
            // "ID = NULL" matches nothing, and the method returns null.
            string sql = "SELECT * FROM TBCOLDINSTANCE WHERE ID = (SELECT COLDINSTANCEID FROM TBTHREADJOB WHERE ID = {0})";

            sql = string.Format(sql, threadJobId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            ColdInstanceVO instance = new ColdInstanceVO();
            FillColdInstance(ds.Tables[0].Rows[0], instance);
            return instance;
        }

        public ColdInstanceVO FindColdInstanceByWorkPath(string workPath)
        {
            // If several instances share a work path, only the first row returned is used.
            string sql = string.Format("SELECT * FROM TBCOLDINSTANCE WHERE WORKPATH = {0}WORKPATH", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("WORKPATH", workPath);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            ColdInstanceVO instance = new ColdInstanceVO();
            FillColdInstance(ds.Tables[0].Rows[0], instance);
            return instance;
        }

        public ColdInstanceVO FindColdInstanceByServiceName(string serviceName)
        {
            // Works like the work-path lookup: a parameterised match that returns null when
            // nothing matches, or else the first row.
            string sql = string.Format("SELECT * FROM TBCOLDINSTANCE WHERE SERVICENAME = {0}SERVICENAME", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("SERVICENAME", serviceName);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            ColdInstanceVO instance = new ColdInstanceVO();
            FillColdInstance(ds.Tables[0].Rows[0], instance);
            return instance;
        }

        private void FillColdInstance(DataRow dr, ColdInstanceVO instance)
        {
            instance.Id = Convert.ToInt64(dr["ID"]);
            instance.Name = Convert.ToString(dr["NAME"]);
            instance.Registered = Convert.ToBoolean(dr["REGISTERED"]);
            instance.WorkPath = Convert.ToString(dr["WORKPATH"]);
            instance.ServiceName = Convert.ToString(dr["SERVICENAME"]);
            instance.ControlId = Convert.ToInt64(dr["CONTROLID"]);

            // A NULL CONFIGXML becomes an empty string, so callers never see null for ConfigXml.
            object configXml = dr["CONFIGXML"];
            instance.ConfigXml = configXml != DBNull.Value ? Convert.ToString(configXml) : string.Empty;
        }

        /// <summary>
        /// {0} is replaced by the provider's parameter prefix at call time. The query gives one row
        /// per KIND with the number of registered generators of that kind.
        /// </summary>
        private static readonly string SqlRegisteredInstances = "SELECT KIND, COUNT(KIND) AS CNT FROM TBCOLDFILEGENERATORINSTANCE WHERE REGISTERED = {0}REGISTERED GROUP BY KIND";

        public bool HasRegisteredInstances()
        {
            string sql = string.Format(SqlRegisteredInstances, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("REGISTERED", 1);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            int countDocument = 0;
            int countReport = 0;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // KIND is read as a byte before the cast to ColdFileGeneratorFileType.
                ColdFileGeneratorFileType kind = (ColdFileGeneratorFileType)Convert.ToByte(dr["KIND"]);
                int cnt = Convert.ToInt32(dr["CNT"]);

                // XML counts as the document kind. Every other kind goes into countReport, and a
                // later row of another kind overwrites the earlier count.
                if (kind == ColdFileGeneratorFileType.XML)
                    countDocument = cnt;
                else
                    countReport = cnt;
            }

            // Both kinds must be present. For example, rows (XML, 2) and (Report, 1) give true,
            // while only (XML, 3) gives false, and so does an empty result.
            return (countReport > 0 && countDocument > 0);
        }
    }
}
