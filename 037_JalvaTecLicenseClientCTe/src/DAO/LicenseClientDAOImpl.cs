/*
 * Runs the CTe statistics queries against whichever database provider the shared LicenseContext
 * uses, choosing the SQL variant per provider and mapping result rows to StatisticsVO. The
 * constructor must run first because it creates or selects that context, and the query methods
 * then read the provider from DataBaseContextManager. ConsultStatistics reads a lot of unprocessed
 * rows, UpdateProcessedStatistics marks rows up to an id as processed, and GetProxy loads proxy
 * settings stored as XML.
 */
using JalvaTec.License.Core.DAL;
using JalvaTec.License.VO;
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.License.VO.Enum;
using JalvaTec.License.Util;

namespace JalvaTec.License.Client.CTe.DAO
{
    internal class LicenseClientDAOImpl : ILicenseClientDAO
    {
        public LicenseClientDAOImpl()
        {
            // The context is created only if none named LicenseContext exists yet, using the
            // connection string and provider read through RegistryUtil; otherwise the existing one
            // is selected.
            if (!DataBaseContextManager.ExistContext("LicenseContext"))
            {
                var connectionString = Util.Util.RegistryUtil.GetConnectionString();
                var dbProvider = (DBProviders)Util.Util.RegistryUtil.GetProvider();
                DataBaseContextManager.Instance.CreateContext("LicenseContext", connectionString, dbProvider, true);
            }
            else
            {
                DataBaseContextManager.Instance.SetContext("LicenseContext", true);
            }
        }

        public List<StatisticsVO> ConsultStatistics(int statisticLot)
        {
            string sql = string.Empty;
            var provider = DataBaseContextManager.GetProvider();

            switch (provider.DBProvider())
            {
                case DBProviders.SqlServer:
                    sql = LicenseClientCTeQueryResource.ConsultStatisticSQLServ;
                    break;
                case DBProviders.Firebird:
                    sql = LicenseClientCTeQueryResource.ConsultStatisticFirebird;
                    break;
                case DBProviders.Oracle:
                    sql = LicenseClientCTeQueryResource.ConsultStatisticOracle;
                    break;
                case DBProviders.MySql:
                    sql = LicenseClientCTeQueryResource.ConsultStatisticMySql;
                    break;
            }
            // Order matters here: the lot size is spliced in before string.Format, which would
            // otherwise turn {0}LOTCOUNT into a parameter name. For a lot of 500 on SQL Server the
            // query starts SELECT TOP 500.
            sql = sql.Replace("{0}LOTCOUNT", statisticLot.ToString());


            DataBaseParameters parameters = new DataBaseParameters(provider);
            // The model filter is bound as a parameter using the hash code of the CTe enum member,
            // which for an int-backed enum is its underlying integer value.
            parameters.Add("STATMODEL", StatisticModelEnum.CTe.GetHashCode());

            sql = string.Format(sql, provider.DBParameterPrefix());

            DataSet statistics = DataBaseContextManager.ExecuteDataSet(sql, parameters, 600);

            List<StatisticsVO> statisticsList = new List<StatisticsVO>();

            foreach (DataRow row in statistics.Tables[0].Rows)
            {
                var item = new StatisticsVO();
                item.StatisticsId = Convert.ToInt64(row["STATISTICSID"]);
                // A null CNPJ column becomes the string "0", so such rows still group together
                // later on.
                item.Cnpj = row.IsRowNull("CNPJSTR") ? "0" : row["CNPJSTR"].ToString();
                item.CnpjDest = row.IsRowNull("CNPJDESTSTR") ? "0" : row["CNPJDESTSTR"].ToString();
                item.DocumentType = (DocumentTypeEnum)Convert.ToInt32(row["DOCTYPE"]);
                item.Aborted = Convert.ToBoolean(row["ABORTED"]);
                // STATISTICSDATE is cast directly, so the column must come back as a DateTime.
                item.StatisticsDate = (DateTime)(row["STATISTICSDATE"]);
                item.TypeOfAmbient = (TypeOfAmbientEnum)Convert.ToInt32(row["TPAMB"]);
                item.Kind = (StatisticsKindEnum)Convert.ToInt32(row["KIND"]);

                statisticsList.Add(item);
            }

            return statisticsList;
        }

        public void UpdateProcessedStatistics(long lastId)
        {
            var provider = DataBaseContextManager.GetProvider();
            // The row-lock hint is added only on SQL Server; the other providers get plain UPDATE
            // syntax.
            string fastCommit = provider.DBProvider() == DBProviders.SqlServer ? "WITH(ROWLOCK)" : string.Empty;
            string parameterPrefix = provider.DBParameterPrefix();
            // Rows are matched by id range and model, not by the ids of the lot that was read.
            string sql = "UPDATE TBSTATISTICS " + fastCommit + " SET PROCESSED = 1 WHERE STATISTICSID <= " + parameterPrefix + "LASTID AND PROCESSED = 0 AND MODEL = " + parameterPrefix + "MODEL";

            DataBaseParameters parameters = new DataBaseParameters(provider);

            parameters.Add("LASTID", lastId);
            parameters.Add("MODEL", StatisticModelEnum.CTe.GetHashCode());
            DataBaseContextManager.ExecuteNonQuery(sql, parameters, 600);
        }

        public ConnectorProxy GetProxy()
        {
            string sql = string.Empty; 

            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    sql = LicenseClientCTeQueryResource.GetProxySQLServ;
                    break;
                case DBProviders.Firebird:
                    sql = LicenseClientCTeQueryResource.GetProxyFirebird;
                    break;
                case DBProviders.Oracle:
                    sql = LicenseClientCTeQueryResource.GetProxyOracle;
                    break;
                case DBProviders.MySql:
                    sql = LicenseClientCTeQueryResource.GetProxyMySql;
                    break;
            }

            object result = DataBaseContextManager.ExecuteScalar(sql, 0);

            // A missing or blank value means no proxy settings are stored, so null is returned
            // without deserializing.
            if (result == null || string.IsNullOrWhiteSpace(result.ToString()))
                return null; 

            return Serializer.DeserializeXML<ConnectorProxy>(result.ToString());
        }
    }
}
