/*
 * Returns MySql.Data connections as IDbConnection, so callers need no provider-specific types.
 */
using System.Data;

namespace JalvaTec.eForms.DanfeRtcUpdater.Connection.Providers
{
    internal static class MySqlConnectionFactory
    {
        public static IDbConnection Create(string connectionString)
        {
            // The connection is returned unopened; the caller opens and disposes it.
            return new MySql.Data.MySqlClient.MySqlConnection(connectionString);
        }

        /// <summary>
        /// MySql.Data parameters are named with an '@' prefix.
        /// </summary>
        public static string ParameterPrefix
        {
            get { return "@"; }
        }
    }
}
