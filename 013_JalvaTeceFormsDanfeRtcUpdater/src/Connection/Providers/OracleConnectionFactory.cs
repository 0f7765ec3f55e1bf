/*
 * Creates an unopened Oracle connection through System.Data.OracleClient and gives ":" as this
 * provider's parameter prefix.
 */
using System.Data;

namespace JalvaTec.eForms.DanfeRtcUpdater.Connection.Providers
{
    internal static class OracleConnectionFactory
    {
        public static IDbConnection Create(string connectionString)
        {
            return new System.Data.OracleClient.OracleConnection(connectionString);
        }

        public static string ParameterPrefix
        {
            get { return ":"; }
        }
    }
}
