/*
 * Carries a datacenter connection string, its provider kind and a table name as plain settable
 * properties.
 */
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    public sealed class DatacenterConnectionInfo
    {
        public string ConnectionString { get; set; }
        public DbProviderKind Provider { get; set; }
        public string TableName { get; set; }
    }
}
