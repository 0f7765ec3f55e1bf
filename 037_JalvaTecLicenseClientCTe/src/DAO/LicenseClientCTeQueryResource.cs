/*
 * Holds the SQL text that the DAO picks by database provider, with one variant per supported
 * provider. Each statistics query selects unprocessed rows with TPAMB 1 for one model, ordered by
 * id and limited to a lot size. Each proxy query reads one PARAMETERSXML value of type 8.
 */
namespace JalvaTec.License.Client.CTe.DAO
{
    internal static class LicenseClientCTeQueryResource
    {
        /// <summary>
        /// {0}LOTCOUNT is replaced by the lot size as literal text before string.Format turns
        /// {0}STATMODEL into a parameter name with the provider's prefix. WITH(NOLOCK) lets SQL
        /// Server read without taking shared locks.
        /// </summary>
        public const string ConsultStatisticSQLServ = "SELECT TOP {0}LOTCOUNT\r\n\t                        STAT.STATISTICSID, STAT.CNPJSTR, STAT.CNPJDESTSTR, STAT.DOCTYPE, STAT.ABORTED, STAT.STATISTICSDATE, STAT.TPAMB, STAT.KIND\r\n                        FROM \r\n\t                        TBSTATISTICS STAT WITH(NOLOCK)\r\n                        WHERE\r\n\t                        STAT.PROCESSED = 0 AND \r\n\t                        STAT.TPAMB = 1 AND\r\n\t                        STAT.MODEL = {0}STATMODEL \r\n                        ORDER BY STAT.STATISTICSID";

        /// <summary>
        /// Oracle applies the limit with rownum on an ordered subquery, so the rows are cut after
        /// sorting, not before.
        /// </summary>
        public const string ConsultStatisticOracle = "SELECT * FROM (\r\n                          SELECT\r\n                            STAT.STATISTICSID, STAT.CNPJSTR, STAT.CNPJDESTSTR, STAT.DOCTYPE, STAT.ABORTED, STAT.STATISTICSDATE, STAT.TPAMB, STAT.KIND\r\n                          FROM \r\n                            TBSTATISTICS STAT \r\n                          WHERE\r\n                            STAT.PROCESSED = 0 AND \r\n                            STAT.TPAMB = 1 AND\r\n                            STAT.MODEL = {0}STATMODEL\r\n                          ORDER BY STAT.STATISTICSID\r\n                        ) where rownum <= {0}LOTCOUNT";

        /// <summary>
        /// Firebird uses FIRST and MySQL uses LIMIT for the same lot size, with the same filters
        /// and order.
        /// </summary>
        public const string ConsultStatisticFirebird = "SELECT FIRST {0}LOTCOUNT\r\n\t                        STAT.STATISTICSID, STAT.CNPJSTR, STAT.CNPJDESTSTR, STAT.DOCTYPE, STAT.ABORTED, STAT.STATISTICSDATE, STAT.TPAMB, STAT.KIND\r\n                        FROM \r\n\t                        TBSTATISTICS STAT \r\n                        WHERE\r\n\t                        STAT.PROCESSED = 0 AND \r\n\t                        STAT.TPAMB = 1 AND\r\n\t                        STAT.MODEL = {0}STATMODEL \r\n                        ORDER BY STAT.STATISTICSID";

        public const string ConsultStatisticMySql = "SELECT STAT.STATISTICSID, STAT.CNPJSTR, STAT.CNPJDESTSTR, STAT.DOCTYPE, STAT.ABORTED, STAT.STATISTICSDATE, STAT.TPAMB, STAT.KIND FROM TBSTATISTICS STAT WHERE STAT.PROCESSED = 0 AND STAT.TPAMB = 1 AND STAT.MODEL = {0}STATMODEL ORDER BY STAT.STATISTICSID LIMIT {0}LOTCOUNT";

        /// <summary>
        /// Each proxy query returns a single PARAMETERSXML value, which GetProxy reads as a scalar
        /// and deserializes.
        /// </summary>
        public const string GetProxySQLServ = "SELECT TOP 1 PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8";

        public const string GetProxyOracle = "SELECT * FROM (SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8) WHERE ROWNUM = 1";

        public const string GetProxyFirebird = "SELECT FIRST 1 PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8";

        public const string GetProxyMySql = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8 LIMIT 1";
    }
}
