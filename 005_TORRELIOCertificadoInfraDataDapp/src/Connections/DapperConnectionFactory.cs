/*
 * Each call to CreateConnection builds a new IDbConnection from the stored connection string. Only
 * the provider name "informix" is accepted, in any letter case, and any other name fails when a
 * connection is requested, not at construction.
 */
using System;
using System.Data;
using Informix.Net.Core;

namespace TORRELIO.Certificado.Infra.Data.Dapper.Connections
{
    /// <summary>
    /// ConnectionFactory para Dapper - cria IDbConnection de forma lazy
    /// </summary>
    public class DapperConnectionFactory : IDapperConnectionFactory
    {
        private readonly string _connectionString;
        private readonly string _provider;

        public DapperConnectionFactory(string connectionString, string provider)
        {
            _provider = provider;
            _connectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
        }

        public IDbConnection CreateConnection()
        {
            if (_provider.ToLowerInvariant() == "informix")
            {
                // The factory keeps no reference to the connection it returns, so the caller must
                // dispose it.
                return new IfxConnection(_connectionString);
            }
            else throw new NotSupportedException($"Provider '{_provider}' não suportado (atual: {_provider}).");
        }
    }
}
