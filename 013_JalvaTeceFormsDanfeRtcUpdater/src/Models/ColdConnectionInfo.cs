/*
 * Plain mutable holder for one cold connection record: id, table name, database connection text,
 * provider kind and a compiled flag.
 */
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    public sealed class ColdConnectionInfo
    {
        public long Id { get; set; }
        public string TableName { get; set; }
        public string DatabaseConnection { get; set; }
        public DbProviderKind Provider { get; set; }
        public bool Compiled { get; set; }
    }
}
