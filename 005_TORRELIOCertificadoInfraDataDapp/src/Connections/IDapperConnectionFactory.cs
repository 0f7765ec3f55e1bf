using System.Data;

namespace TORRELIO.Certificado.Infra.Data.Dapper.Connections
{
    /// <summary>
    /// Fabrica de conexoes ADO.NET usadas pelo Dapper.
    /// </summary>
    public interface IDapperConnectionFactory
    {
        /// <summary>
        /// Returns an ADO.NET connection for Dapper; callers never see the concrete provider type.
        /// </summary>
        IDbConnection CreateConnection();
    }
}
