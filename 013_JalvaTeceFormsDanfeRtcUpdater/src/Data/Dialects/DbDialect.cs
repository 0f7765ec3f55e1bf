using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects
{
    public static class DbDialect
    {
        private static readonly IDbDialect SqlServer = new SqlServerDialect();
        private static readonly IDbDialect Oracle = new OracleDialect();
        private static readonly IDbDialect Informix = new InformixDialect();

        public static IDbDialect For(DbProviderKind provider)
        {
            switch (provider)
            {
                case DbProviderKind.Oracle: return Oracle;
                case DbProviderKind.Informix: return Informix;
                // Any provider other than Oracle or Informix, including unknown values, uses the
                // SQL Server dialect.
                default: return SqlServer;
            }
        }
    }
}
