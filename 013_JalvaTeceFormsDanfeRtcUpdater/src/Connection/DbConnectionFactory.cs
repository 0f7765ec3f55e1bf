/*
 * Maps a DbProviderKind to the matching provider-specific connection factory and parameter prefix,
 * and builds command parameters. Callers therefore handle only IDbConnection and IDbDataParameter.
 */
using System;
using System.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Connection.Providers;

namespace JalvaTec.eForms.DanfeRtcUpdater.Connection
{
    public static class DbConnectionFactory
    {
        public static IDbConnection Create(DbProviderKind provider, string connectionString)
        {
            // Null, empty and whitespace-only strings are rejected before any provider factory
            // sees them.
            if (string.IsNullOrWhiteSpace(connectionString)) throw new ArgumentException("Connection string inválida.", "connectionString");
            switch (provider)
            {
                case DbProviderKind.SqlServer: return SqlServerConnectionFactory.Create(connectionString);
                case DbProviderKind.Oracle: return OracleConnectionFactory.Create(connectionString);
                case DbProviderKind.Informix: return InformixConnectionFactory.Create(connectionString);
                case DbProviderKind.MySql: return MySqlConnectionFactory.Create(connectionString);
                // An enum value with no case fails here instead of returning null. This includes
                // an integer cast from stored data, as RegistryConnectionReader does.
                default: throw new NotSupportedException("Provider não suportado: " + provider);
            }
        }

        public static string ParameterPrefix(DbProviderKind provider)
        {
            switch (provider)
            {
                case DbProviderKind.Oracle: return OracleConnectionFactory.ParameterPrefix;
                case DbProviderKind.Informix: return InformixConnectionFactory.ParameterPrefix;
                case DbProviderKind.MySql: return MySqlConnectionFactory.ParameterPrefix;
                // SqlServer and any unlisted value share the SQL Server prefix, so this method
                // never throws.
                default: return SqlServerConnectionFactory.ParameterPrefix;
            }
        }

        public static IDbDataParameter CreateParameter(IDbCommand command, DbProviderKind provider, string name, object value)
        {
            var param = command.CreateParameter();
            // Informix gets the bare name, matching the positional ? placeholders in its dialect.
            // Every other provider gets its prefix followed by the name.
            param.ParameterName = provider == DbProviderKind.Informix ? name : ParameterPrefix(provider) + name;
            // A null value becomes DBNull.Value, which ADO.NET providers use for SQL NULL.
            param.Value = value ?? DBNull.Value;
            return param;
        }
    }
}
