using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects
{
    /// <summary>
    /// MariaDB runs the SQL Server dialect's statements as they are, but for LIMIT in place of TOP.
    /// </summary>
    public sealed class MySqlDialect : SqlServerDialect
    {
        public override DbProviderKind Provider { get { return DbProviderKind.MySql; } }
        public override string SelectLatestDocumentXmlSql { get { return "SELECT DOCUMENTXML FROM TBPROCESSEDDOCUMENT WHERE NDDJOBID = @JOBID ORDER BY ID DESC LIMIT 1"; } }
    }
}
