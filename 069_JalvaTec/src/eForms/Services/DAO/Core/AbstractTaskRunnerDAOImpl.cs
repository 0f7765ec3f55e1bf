/*
 * Keeps one XML configuration row per scheduled task type in TBSCHEDULEDTASKS. GetAllTasks turns
 * each row's TYPE number into the concrete task VO class that its XMLCONFIG is deserialized into,
 * and GetTaskByType reads the configuration of a single type. UpdateConfig upserts by type: it
 * calls HasData first, then sends an INSERT or an UPDATE on the same connection and transaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractTaskRunnerDAOImpl : AbstractDAOImpl, ITaskRunnerDAO
    {
        public List<TaskVO> GetAllTasks()
        {
            var tasks = new List<TaskVO>();

            String query = "SELECT ID, XMLCONFIG, TYPE, UPDATED FROM TBSCHEDULEDTASKS";
            DataTable dt = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query).Tables[0];

            foreach (DataRow row in dt.Rows)
            {
                TaskVO task = null;

                // The TYPE column decides which VO class the XML is read into, so the XML alone
                // does not identify the task kind.
                switch ((TaskRunnerTypeEnum)Convert.ToInt16(row["TYPE"]))
                {
                    case TaskRunnerTypeEnum.InputCleaning:
                        task = row["XMLCONFIG"].ToString().Deserialize<InputCleaningTaskVO>();
                        break;
                    case TaskRunnerTypeEnum.CacheUpdate:
                        task = row["XMLCONFIG"].ToString().Deserialize<CacheUpdateTaskVO>();
                        break;
                    case TaskRunnerTypeEnum.JobCleaning:
                        task = row["XMLCONFIG"].ToString().Deserialize<JobCleaningTaskVO>();
                        break;
                    case TaskRunnerTypeEnum.CertificatesNotification:
                        task = row["XMLCONFIG"].ToString().Deserialize<CertificatesNotificationTaskVO>();
                        break;
                }

                // Id and Updated are set from their own columns after deserialization, so these
                // columns override any values with the same meaning inside the XML.
                task.Id = Convert.ToInt64(row["ID"]);
                task.Updated = Convert.ToBoolean(row["UPDATED"]);

                tasks.Add(task);
            }

            return tasks;
        }

        /// <summary>
        /// Returns the first matching row's configuration deserialized as T, or default(T) when the
        /// type has no row, which is null for class types. T must match the class that was stored
        /// for that type.
        /// </summary>
        public T GetTaskByType<T>(TaskRunnerTypeEnum type)
        {
            String query = "SELECT XMLCONFIG FROM TBSCHEDULEDTASKS WHERE TYPE = {0}TYPE";
            query = String.Format(query,dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The type is bound through GetHashCode, while HasData puts (int)type into its SQL
            // text; the two lookups have to produce the same stored TYPE value.
            parameters.Add("TYPE", type.GetHashCode());

            DataTable dt = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters).Tables[0];

            return dt.Rows.Count > 0 ? dt.Rows[0]["XMLCONFIG"].ToString().Deserialize<T>() : default(T);
        }

        /// <summary>
        /// Writes the configuration for one type, inserting the row the first time and updating it
        /// afterwards, so each type keeps a single row. Updated defaults to true.
        /// </summary>
        public void UpdateConfig(TaskRunnerTypeEnum type, Object config,bool updated = true)
        {
            string query =  !HasData(type) ? 
                            @"INSERT INTO TBSCHEDULEDTASKS (XMLCONFIG, UPDATED, TYPE) 
                              VALUES ({0}XMLCONFIG, {0}UPDATED, {0}TYPE)" : 
                            @"UPDATE TBSCHEDULEDTASKS SET XMLCONFIG = {0}XMLCONFIG, UPDATED = {0}UPDATED WHERE TYPE = {0}TYPE";
            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Serialized with CoreUtil.SerializeWithoutXmlReader; the readers above parse this
            // text with Deserialize.
            parameters.Add("XMLCONFIG", CoreUtil.SerializeWithoutXmlReader(config));
            parameters.Add("UPDATED", updated);
            parameters.Add("TYPE", type.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }
        /// <summary>
        /// Counts rows for the type; UpdateConfig uses a count above zero to choose UPDATE over
        /// INSERT.
        /// </summary>
        private Boolean HasData(TaskRunnerTypeEnum type)
        {
            String query = "SELECT COUNT(*) FROM TBSCHEDULEDTASKS WHERE TYPE = " + ((int)type).ToString();

            int result = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query));

            return result > 0;
        }
    }
}
