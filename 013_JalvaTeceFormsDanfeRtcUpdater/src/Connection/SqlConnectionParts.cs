/*
 * Holds the separate pieces of one database connection as plain settable properties, plus a slot
 * for the full connection string. There is no validation, and each value stays null, zero or false
 * until assigned.
 */
namespace JalvaTec.eForms.DanfeRtcUpdater.Connection
{
    public sealed class SqlConnectionParts
    {
        public DbProviderKind Provider { get; set; }
        public string Server { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string InformixServer { get; set; }
        public string Database { get; set; }
        public string SidOrService { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public int Timeout { get; set; }
        public bool Encrypt { get; set; }
        public bool IntegratedSecurity { get; set; }
        public string FullConnectionString { get; set; }
    }
}
