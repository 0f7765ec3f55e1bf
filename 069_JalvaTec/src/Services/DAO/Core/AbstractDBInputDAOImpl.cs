/*
 * Reads, marks, inserts and counts rows of an input table whose rows carry ID, DOCUMENTDATA,
 * STATUS, JOB, DOCUMENTUSER, KIND and INSERTDATE columns. RetrieveRows returns rows with STATUS 0,
 * SetProcessed sets STATUS to 1, and HasUpdatedToProcessed checks that the update took effect. SQL
 * text is built by concatenating the table name and adding placeholders with the provider's
 * parameter prefix, and the matching parameter objects are registered by name. Queries run through
 * DataBaseHelper on the inherited connection and, except in TestConnection, the inherited
 * transaction. Database-specific operations are left abstract for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// ImplementaÃ§Ã£o do DAO de Input por banco de dados (Oracle/DB2/SQL Server)
    /// </summary>
    public abstract class AbstractDBInputDAOImpl : AbstractDAOImpl, IDBInputDAO
    {
        /// <summary>
        /// Provedor de banco de dados
        /// </summary>
        protected IProvider _defaultProvider;

        /// <summary>
        /// The abstract members below are supplied by each subclass, and none of them is called
        /// from this class.
        /// </summary>
        public abstract bool HasInsertDateColumn(string tableName);

        public abstract long GetMiddleValue(string tableName, long v1, long v2);

        public abstract DataSet GetById(string tableName, long id);

        public abstract long Delete(string tableName, long retentionDays, long maxRegs);

        /// <summary>
        /// Provedor de banco de dados
        /// </summary>
        public IProvider DefaultProvider
        {
            get
            {
                return _defaultProvider;
            }
            set { _defaultProvider = value; }
        }

        /// <summary>
        /// Retorna um conjunto de dados da tabela
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="jobKey"></param>
        /// <returns></returns>
        public virtual DataSet RetrieveRows(string tableName, string jobKey)
        {
            // TOP 1000 caps each call at 1000 pending rows, and the ORDER BY added below makes
            // them the lowest IDs first.
            string dbSql = "SELECT TOP 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName +
                " WHERE STATUS=0";
            var dbParameters = new DataBaseParameters(dbProvider);

            // With a null or empty jobKey no job filter is added. Otherwise the match ignores case
            // because both the JOB column and the parameter value are lowercased.
            if (!string.IsNullOrEmpty(jobKey))
            {
                dbSql += " AND LOWER(JOB) = " + dbProvider.DBParameterPrefix() + "JOBKEY";
                dbParameters.Add(dbProvider.CreateParameter("JOBKEY", jobKey.ToLower(), ParameterDirection.Input, DbType.String));
            }

            // ORDER BY is appended last so that it follows the optional job filter.
            dbSql += " ORDER BY ID ASC"; 

            // Runs with a fixed 30-second timeout.
            return DataBaseHelper.ExecuteDataSet(dbConnection,
                dbTransaction, CommandType.Text, dbSql, dbParameters, dbProvider, 30);
        }

        /// <summary>
        /// Retorna um conjunto de dados da tabela
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="jobKeys"></param>
        /// <returns></returns>
        public virtual DataSet RetrieveRows(string tableName, List<string> jobKeys)
        {
            string dbSql = string.Empty;
            var dbParameters = new DataBaseParameters(dbProvider);
            // An empty list means no job filter. jobKeys must not be null, because Any() throws on
            // a null list. WITH (NOLOCK) lets the read proceed without waiting on row locks.
            if(jobKeys.Any() == false)
            {
                dbSql = "SELECT TOP 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName +
                    $" WITH (NOLOCK) WHERE STATUS = 0 ORDER BY ID ASC";
            }
            else
            {
                // Up to 500 keys go into a single IN list. Above that, GetGreatherThanLimit splits
                // them into UNION ALL blocks.
                const int batchSize = 500;
                var prefix = this.dbProvider.DBParameterPrefix();
                // Every key is registered as parameter JOBKEY0, JOBKEY1 and so on before the SQL
                // exists, so the text built below must refer to exactly these names with the
                // prefix added.
                var paramsNames = MountParameters(jobKeys, dbParameters);
                if (jobKeys.Count <= batchSize)
                {
                    
                    // For example, prefix "@" and three keys give "@JOBKEY0,@JOBKEY1,@JOBKEY2".
                    string filters = string.Join(",", paramsNames.Select(x => prefix + x));
                    // In the central ambient JOB is compared as stored. Otherwise LOWER(JOB) is
                    // compared with the parameter values.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        dbSql = "SELECT TOP 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName +
                   $" WITH (NOLOCK) WHERE STATUS = 0 AND JOB in ({filters}) ORDER BY ID ASC";
                    else
                        dbSql = "SELECT TOP 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName +
$" WITH (NOLOCK) WHERE STATUS = 0 AND LOWER(JOB) in ({filters}) ORDER BY ID ASC";

                }
                else
                { 
                    // dbSql is still empty at this point, so the helper builds the whole
                    // statement.
                    dbSql = GetGreatherThanLimit(tableName, dbSql, batchSize, prefix, paramsNames);
                }
            }
            // The central ambient gets 90 seconds and others get 30, whichever of the three query
            // shapes was built.
            var timeout = GeneralSettings.Instance.CentralConfig.IsCentralAmbient ? 90 : 30;
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, dbSql, dbParameters, dbProvider, timeout);
        }

        /// <summary>
        /// Appends one SELECT per slice of inLimit parameter names, joined by UNION ALL, and ends
        /// with a single ORDER BY. With 1200 names and inLimit 500 the slices are 0–499, 500–999
        /// and 1000–1199, giving three SELECTs. Each SELECT keeps its own TOP 1000, so the result
        /// can hold up to 3000 rows.
        /// </summary>
        private static string GetGreatherThanLimit(string tableName, string dbSql, int inLimit, string prefix, List<string> inParams)
        {
            bool isFirst = true;
            int start = 0;
            string filters = string.Join(",", inParams.Skip(start).Take(inLimit).Select(x => prefix + x));
            // filters is a string, so Any() tests for characters. Once Skip passes the end of the
            // list, Join yields an empty string and the loop stops.
            while (filters.Any())
            {
                // The UNION ALL separator is added only between blocks, never before the first
                // one.
                if (isFirst)
                    isFirst = false;
                else
                    dbSql += Environment.NewLine + " UNION ALL " + Environment.NewLine;
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    dbSql += "SELECT TOP 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName +
               $" WITH (NOLOCK) WHERE STATUS = 0 AND JOB in ({filters})";
                else
                    dbSql += "SELECT TOP 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName +
$" WITH (NOLOCK) WHERE STATUS = 0 AND LOWER(JOB) in ({filters})";
                start += inLimit;
                filters = string.Join(",", inParams.Skip(start).Take(inLimit).Select(x => prefix + x));
            }

            // Because it comes after the last block, this ORDER BY sorts the whole union rather
            // than a single block.
            dbSql += " ORDER BY ID ASC";
            return dbSql;
        }

        /// <summary>
        /// Adds one AnsiString input parameter of size 60 per key, named JOBKEY plus its zero-based
        /// index. It returns the names, without prefix, in list order. Duplicate keys each get
        /// their own parameter.
        /// </summary>
        private static List<string> MountParameters(List<string> jobKeys, DataBaseParameters parameters)
        {
            List<string> paramsNames = new List<string>(jobKeys.Count);
            for (int i = 0; i < jobKeys.Count; i++)
            {
                string paramName = string.Format("JOBKEY{0}", i);
                parameters.Add(paramName, jobKeys[i], ParameterDirection.Input, 60, DbType.AnsiString);
                paramsNames.Add(paramName);
            }

            return paramsNames;
        }

        /// <summary>
        /// Runs COUNT(*) on the table and discards the result, so only whether the call completes
        /// matters. It runs outside dbTransaction.
        /// </summary>
        public virtual void TestConnection(string tableName)
        {
            string dbSql = "SELECT COUNT(*) FROM " + tableName + " ";
            DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, dbSql);
        }

        /// <summary>
        /// Sets STATUS to 1 for the single row with this ID.
        /// </summary>
        public virtual void SetProcessed(int id, string tableName)
        {
            string dbParamPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The parameter is registered as "ID" without prefix, while the SQL text refers to it
            // with the prefix added by string.Format below.
            IDataParameter paramId = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32);
            parameters.Add(paramId);

            string dbSqlStructure =
                "UPDATE " + tableName + " " +
                "SET STATUS = 1 " +
                "WHERE ID = {0}ID";

            // With prefix "@" this yields "WHERE ID = @ID".
            string dbSql = string.Format(dbSqlStructure, dbParamPrefix);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, dbSql, parameters, false);
        }

        public virtual void SetProcessed(List<long> idList, string tableName)
        {
            bool firstParam = true;

            string dbParamPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            StringBuilder sbIDs = new StringBuilder();
            for (int iId = 1; iId <= idList.Count; iId++)
            {
                long id = idList[iId - 1];
                string paramName = string.Format("{0}ID{1}", dbParamPrefix, iId);
                IDataParameter paramId = dbProvider.CreateParameter(paramName, id, ParameterDirection.Input, DbType.Int64);
                parameters.Add(paramId);

                // A comma separator goes before every name except the first.
                if (firstParam)
                {
                    firstParam = false;
                    sbIDs.Append(paramName);
                }
                else
                {
                    sbIDs.Append(", ");
                    sbIDs.Append(paramName);
                }
            }

            string dbSql = string.Format("UPDATE {0} SET STATUS = 1 WHERE ID IN ({1})", tableName, sbIDs);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, dbSql, parameters, false);
        }

        /// <summary>
        /// Verifica se as linhas referentes aos ids da lista foram atualizadas para status processado
        /// </summary>
        /// <param name="idList"></param>
        /// <param name="tableName"></param>
        public virtual bool HasUpdatedToProcessed(List<long> idList, string tableName)
        {
            // An empty list returns false without querying.
            if (!idList.Any()) return false;

            // Builds the same IN list as SetProcessed, then counts listed rows whose STATUS is not
            // 1. IDs with no matching row add nothing to the count, so they do not make the result
            // false.
            bool firstParam = true;

            string dbParamPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            StringBuilder sbIDs = new StringBuilder();
            for (int iId = 1; iId <= idList.Count; iId++)
            {
                long id = idList[iId - 1];
                string paramName = string.Format("{0}ID{1}", dbParamPrefix, iId);
                IDataParameter paramId = dbProvider.CreateParameter(paramName, id, ParameterDirection.Input, DbType.Int64);
                parameters.Add(paramId);

                if (firstParam)
                {
                    firstParam = false;
                    sbIDs.Append(paramName);
                }
                else
                {
                    sbIDs.Append(", ");
                    sbIDs.Append(paramName);
                }
            }

            string dbSql = string.Format("SELECT COUNT(1) FROM {0} WHERE ID IN ({1}) AND STATUS <> 1", tableName, sbIDs);

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, dbSql, parameters);
            // A null or non-integer scalar is treated as a count of 0, which makes the method
            // return true.
            int countNotProcessed = (result != null && int.TryParse(result.ToString(), out int intResult)) ? intResult : 0;

            return countNotProcessed == 0;
        }

        /// <summary>
        /// Adds one row from the given values. ID and INSERTDATE are not in the column list, and
        /// the encoding argument is not used in the body.
        /// </summary>
        public virtual void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, Encoding encoding)
        {
            string dbSqlStructure =
                "insert into " + tableName + "(documentData, status, job, documentUser, kind) " +
                "values({0}DOCUMENT,{0}STATUS,{0}JOB,{0}USER,{0}KIND)";

            string dbSql = string.Format(dbSqlStructure, dbProvider.DBParameterPrefix());

            // The placeholders use dbProvider's prefix, but the parameter objects always come from
            // a new SQL Server provider, whatever dbProvider is.
            IProvider providerLocal = DatabaseContext.Instance.GetNewProvider(DBProviders.SQLServer);

            // The document is converted by uUtil.ConvertStringByteArray and sent as Binary. Status
            // and kind are declared as Int16.
            IDataParameter paramDocument = providerLocal.CreateParameter("DOCUMENT", JalvaTec.Util.uUtil.ConvertStringByteArray(document), ParameterDirection.Input, DbType.Binary);
            IDataParameter paramStatus = providerLocal.CreateParameter("STATUS", status, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramJob = providerLocal.CreateParameter("JOB", job, ParameterDirection.Input, DbType.String);
            IDataParameter paramUser = providerLocal.CreateParameter("USER", user, ParameterDirection.Input, DbType.String);
            IDataParameter paramKind = providerLocal.CreateParameter("KIND", kind, ParameterDirection.Input, DbType.Int16);

            DataBaseParameters parameters = new DataBaseParameters();

            // Parameters are added in the same order as the VALUES list.
            parameters.Add(paramDocument);
            parameters.Add(paramStatus);
            parameters.Add(paramJob);
            parameters.Add(paramUser);
            parameters.Add(paramKind);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, dbSql, parameters, false);
        }

        /// <summary>
        /// Runs the caller's query text unchanged in the current transaction and returns its
        /// DataSet.
        /// </summary>
        public DataSet GetDocument(string query)
        {
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Executa um comando DDL
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public bool ExecuteDDLCommand(string command)
        {
            // Any exception is caught and reported only as false, so the caller gets no error
            // details.
            try
            {
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command, false);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Overwrites INSERTDATE for the row with this ID, in the current transaction.
        /// </summary>
        public void SetInsertDate(string tableName, long id, DateTime dateTime)
        {
            string dbParamPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            IDataParameter paramInsertDate = dbProvider.CreateParameter("INSERTDATE", dateTime, ParameterDirection.Input, DbType.DateTime);
            IDataParameter paramId = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64);
            parameters.Add(paramInsertDate);
            parameters.Add(paramId);

            string dbSql = "UPDATE " + tableName + " " +
                "SET INSERTDATE = " + dbParamPrefix + "INSERTDATE " +
                "WHERE ID = " + dbParamPrefix + "ID";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, dbSql, parameters, false);
        }

        /// <summary>
        /// Retorna a quantidade de documentos que serÃ£o expurgados
        /// baseado na regras do parÃ¢metro
        /// </summary>
        /// <param name="tableName">Nome da tabela</param>
        /// <returns>Quantidade de documentos a serem expurgados</returns>
        public virtual long GetTotalToExclude(string tableName, long retentionDays)
        {
            string dbParamPrefix = dbProvider.DBParameterPrefix();
            string dbSql = String.Empty;
            dbSql = string.Format(@"SELECT COUNT(*) FROM {0} WHERE INSERTDATE < (GETDATE() - {1})", tableName, retentionDays);

            // The scalar is converted to int and widened to long on return.
            int quantity = Convert.ToInt32(JalvaTec.Core.DAL.DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, dbSql));
            return quantity;
        }
    }
}
