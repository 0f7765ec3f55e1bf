using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    /// <summary>
    /// Resultado da descoberta de conexão do banco principal do eForms.
    /// </summary>
    public sealed class ConnectionInfo
    {
        /// <summary>
        /// Filled by connection discovery; Source records where the string came from.
        /// </summary>
        public string ConnectionString { get; set; }
        public DbProviderKind Provider { get; set; }
        public string Source { get; set; }
        public bool HasConnector { get; set; }
    }
}
