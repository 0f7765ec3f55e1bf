/*
 * Creates an unopened System.Data.SqlClient connection from the string and gives "@" as this
 * provider's parameter prefix.
 */
using System.Data;

namespace JalvaTec.eForms.DanfeRtcUpdater.Connection.Providers
{
    internal static class SqlServerConnectionFactory
    {
        public static IDbConnection Create(string connectionString)
        {
            return new System.Data.SqlClient.SqlConnection(connectionString);
        }

        public static string ParameterPrefix
        {
            get { return "@"; }
        }
    }
}
