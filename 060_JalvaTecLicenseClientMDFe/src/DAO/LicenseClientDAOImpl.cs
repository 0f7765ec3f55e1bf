/*
 * Reads and updates MDFe rows of TBSTATISTICS and reads the stored connector proxy from
 * TBPARAMETERS. It uses SQL Server, Oracle, Firebird or MySql, depending on the provider of the
 * shared "LicenseContext" database context. Each query is written once per provider because their
 * row-limiting syntax differs (TOP, ROWNUM, FIRST, LIMIT). Every method goes through the context
 * that the constructor creates or selects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.License.Core.DAL;
using JalvaTec.License.Util;
using JalvaTec.License.Util.Util;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.Client.MDFe.DAO
{
    internal class LicenseClientDAOImpl : ILicenseClientDAO
    {
        /// <summary>
        /// The context is created only the first time, from the connection string and provider read
        /// from the registry; later instances just select the existing one by name.
        /// </summary>
        public LicenseClientDAOImpl()
        {
            if (!DataBaseContextManager.ExistContext("LicenseContext"))
            {
                var connectionString = RegistryUtil.GetConnectionString();
                var dbProvider = (DBProviders)RegistryUtil.GetProvider();

                DataBaseContextManager.Instance.CreateContext("LicenseContext", connectionString, dbProvider, true);
            }
            else
            {
                DataBaseContextManager.Instance.SetContext("LicenseContext", true);
            }
        }

        /// <summary>
        /// Selects up to statisticLot unprocessed rows of the MDFe model where TPAMB equals 1,
        /// lowest ids first, and maps each row to a StatisticsVO.
        /// </summary>
        public List<StatisticsVO> ConsultStatistics(int statisticLot)
        {
            var stringBuilder = string.Empty;
            var objProvider = DataBaseContextManager.GetProvider();
            DataBaseParameters dataBaseParameters;
            List<StatisticsVO> statistics;

            switch (objProvider.DBProvider())
            {
                case DBProviders.SqlServer:
                    // MDFe
                    stringBuilder = @"SELECT TOP {0}LOTCOUNT
	                        STAT.STATISTICSID, STAT.CNPJSTR, STAT.CNPJDESTSTR, STAT.DOCTYPE, STAT.ABORTED, STAT.STATISTICSDATE, STAT.TPAMB, STAT.KIND
                        FROM 
	                        TBSTATISTICS STAT WITH(NOLOCK)
                        WHERE
	                        STAT.PROCESSED = 0 AND 
	                        STAT.TPAMB = 1 AND
	                        STAT.MODEL = {0}STATMODEL 
                        ORDER BY STAT.STATISTICSID";
                    break;

                // Oracle assigns ROWNUM before ORDER BY, so the ordered query sits in a subquery
                // and the row limit is applied outside it.
                case DBProviders.Oracle:
                    // MDFe
                    stringBuilder = @"SELECT * FROM (
                          SELECT
                            STAT.STATISTICSID, STAT.CNPJSTR, STAT.CNPJDESTSTR, STAT.DOCTYPE, STAT.ABORTED, STAT.STATISTICSDATE, STAT.TPAMB, STAT.KIND
                          FROM 
                            TBSTATISTICS STAT 
                          WHERE
                            STAT.PROCESSED = 0 AND 
                            STAT.TPAMB = 1 AND
                            STAT.MODEL = {0}STATMODEL
                          ORDER BY STAT.STATISTICSID
                        ) where rownum <= {0}LOTCOUNT";
                    break;

                case DBProviders.Firebird:
                    // MDFe
                    stringBuilder = @"SELECT FIRST {0}LOTCOUNT
	                        STAT.STATISTICSID, STAT.CNPJSTR, STAT.CNPJDESTSTR, STAT.DOCTYPE, STAT.ABORTED, STAT.STATISTICSDATE, STAT.TPAMB, STAT.KIND
                        FROM 
	                        TBSTATISTICS STAT 
                        WHERE
	                        STAT.PROCESSED = 0 AND 
	                        STAT.TPAMB = 1 AND
	                        STAT.MODEL = {0}STATMODEL 
                        ORDER BY STAT.STATISTICSID";
                    break;

                case DBProviders.MySql:
                    // MDFe
                    stringBuilder = @"SELECT
                            STAT.STATISTICSID, STAT.CNPJSTR, STAT.CNPJDESTSTR, STAT.DOCTYPE, STAT.ABORTED, STAT.STATISTICSDATE, STAT.TPAMB, STAT.KIND
                        FROM
                            TBSTATISTICS STAT
                        WHERE
                            STAT.PROCESSED = 0 AND
                            STAT.TPAMB = 1 AND
                            STAT.MODEL = {0}STATMODEL
                        ORDER BY STAT.STATISTICSID
                        LIMIT {0}LOTCOUNT";
                    break;
            }

            // The lot size goes into the text as a literal number, and this must happen before
            // string.Format; otherwise the {0} in {0}LOTCOUNT would become the parameter prefix
            // and leave an unbound LOTCOUNT parameter.
            stringBuilder = stringBuilder.Replace("{0}LOTCOUNT", statisticLot.ToString());

            dataBaseParameters = new DataBaseParameters(objProvider);
            dataBaseParameters.Add("STATMODEL", StatisticModelEnum.MDFe.GetHashCode());
            var strParam = "";

            strParam = objProvider.DBParameterPrefix();

            // Example: with lot 50 and a prefix of @, the SQL Server text reads "SELECT TOP 50"
            // and "STAT.MODEL = @STATMODEL".
            stringBuilder = string.Format(stringBuilder, strParam);

            var ds = DataBaseContextManager.ExecuteDataSet(stringBuilder, dataBaseParameters, 600);

            statistics = new List<StatisticsVO>();

            // Only the first result table is read; a query that finds no rows yields an empty
            // list, not null.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                var statistic = new StatisticsVO();

                statistic.StatisticsId = Convert.ToInt64(row["STATISTICSID"]);
                // Null CNPJ columns become "0", so when the controller builds its CNPJ sections
                // these rows group together under "0".
                statistic.Cnpj = row.IsRowNull("CNPJSTR") ? "0" : row["CNPJSTR"].ToString();
                statistic.CnpjDest = row.IsRowNull("CNPJDESTSTR") ? "0" : row["CNPJDESTSTR"].ToString();
                // Integer columns are cast straight to their enums, so values with no named member
                // pass through unchanged. STATISTICSDATE is unboxed directly and must come back as
                // a DateTime.
                statistic.DocumentType = (DocumentTypeEnum)Convert.ToInt32(row["DOCTYPE"]);
                statistic.Aborted = Convert.ToBoolean(row["ABORTED"]);
                statistic.StatisticsDate = (DateTime)row["STATISTICSDATE"];
                statistic.TypeOfAmbient = (TypeOfAmbientEnum)Convert.ToInt32(row["TPAMB"]);
                statistic.Kind = (StatisticsKindEnum)Convert.ToInt32(row["KIND"]);

                statistics.Add(statistic);
            }

            return statistics;
        }

        /// <summary>
        /// Marks as processed every unprocessed MDFe row whose id is at most lastId; rows of other
        /// models are untouched. Example: lastId 120 sets PROCESSED from 0 to 1 for every pending
        /// MDFe row with an id up to 120, whether or not it came from the last lot.
        /// </summary>
        public void UpdateProcessedStatistics(long lastId)
        {
            var objProvider = DataBaseContextManager.GetProvider();
            // The ROWLOCK hint is SQL Server syntax, so every other provider gets an empty string
            // in its place.
            var forceLock = objProvider.DBProvider() == DBProviders.SqlServer ? "WITH(ROWLOCK)" : string.Empty;
            var strParam = objProvider.DBParameterPrefix();

            var strSql = "UPDATE TBSTATISTICS " + forceLock + " SET PROCESSED = 1 WHERE STATISTICSID <= " + strParam + "LASTID AND PROCESSED = 0 AND MODEL = " + strParam + "MODEL";

            var dbParameters = new DataBaseParameters(objProvider);
            var cryp = Encryption.Encrypt("ENCRYPTION_KEY_PLACEHOLDER", DateTime.Now.ToDateTimeString());
            dbParameters.Add("LASTID", lastId);

            // MDFe
            dbParameters.Add("MODEL", StatisticModelEnum.MDFe.GetHashCode());

            DataBaseContextManager.ExecuteNonQuery(strSql, dbParameters, 600);
        }

        /// <summary>
        /// Reads the first TBPARAMETERS row with TYPE 8 and deserializes its PARAMETERSXML into a
        /// ConnectorProxy; a null or blank value yields null.
        /// </summary>
        public ConnectorProxy GetProxy()
        {
            var stringBuilder = string.Empty;
            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    stringBuilder = "SELECT TOP 1 PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8";
                    break;
                case DBProviders.Oracle:
                    stringBuilder = "SELECT * FROM (SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8) WHERE ROWNUM = 1";
                    break;
                case DBProviders.Firebird:
                    stringBuilder = "SELECT FIRST 1 PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8";
                    break;
                case DBProviders.MySql:
                    stringBuilder = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8 LIMIT 1";
                    break;
            }

            var xmlResult = DataBaseContextManager.ExecuteScalar(stringBuilder, 0);

            if (xmlResult is null || string.IsNullOrWhiteSpace(xmlResult.ToString())) return null;

            return Serializer.DeserializeXML<ConnectorProxy>(xmlResult.ToString());
        }
    }
}
