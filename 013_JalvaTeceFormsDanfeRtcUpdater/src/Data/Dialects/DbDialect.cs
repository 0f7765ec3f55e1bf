/*
 * Maps a provider kind to one of four dialect objects created once in static fields, so every
 * caller asking for the same provider gets the same instance.
 */
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects
{
    public static class DbDialect
    {
        /// <summary>
        /// These instances are built when the class is first used, and For returns them rather than
        /// new objects, so repositories for the same provider share one dialect.
        /// </summary>
        private static readonly IDbDialect SqlServer = new SqlServerDialect();
        private static readonly IDbDialect Oracle = new OracleDialect();
        private static readonly IDbDialect Informix = new InformixDialect();
        private static readonly IDbDialect MySql = new MySqlDialect();

        public static IDbDialect For(DbProviderKind provider)
        {
            switch (provider)
            {
                case DbProviderKind.Oracle: return Oracle;
                case DbProviderKind.Informix: return Informix;
                case DbProviderKind.MySql: return MySql;
                // Any provider other than Oracle, Informix or MySql, including unknown values, uses the
                // SQL Server dialect.
                default: return SqlServer;
            }
        }
    }
}
