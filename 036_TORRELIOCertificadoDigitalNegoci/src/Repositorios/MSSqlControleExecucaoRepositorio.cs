/*
 * Keeps the last run time of the expiry check in a SQL Server table used as a single row, through
 * Dapper. The connection string arrives encrypted and is decrypted with the default key in the
 * constructor.
 */
using Dapper;
using TORRELIO.MicroServico.Base.Repositorios;
using System;
using System.Data.Common;
using System.Data.SqlClient;

namespace TORRELIO.CertificadoDigital.Negocio.Repositorios
{
    internal class MSSqlControleExecucaoRepositorio : RepositorioAbstrato, IControleExecucaoRepositorio
    {
        private static readonly string SqlAtualizarUltimaExecucaoVerificacaoDeExpiracao = "UPDATE certificadodigital.execucaoverificacaoexpiracao SET HoraExecucao = @HoraExecucao";
        private static readonly string SqlInserirExecucaoVerificacaoDeExpiracao = "INSERT INTO certificadodigital.execucaoverificacaoexpiracao (HoraExecucao) VALUES (@HoraExecucao)";

        public MSSqlControleExecucaoRepositorio(string connectionString)
        {
            Connection = new SqlConnection(Repositorios.Cryptography.Decrypt(Repositorios.Cryptography.DefaultKey, connectionString));
        }

        /// <summary>
        /// The UPDATE has no WHERE, so it sets every row. A row is inserted only when it touched
        /// none, so the table holds one row after the first call.
        /// </summary>
        public void AtualizarUltimaExecucaoVerificacaoDeExpiracao(DateTime horaExecucao)
        {
            var atualizacao = Connection.Execute(SqlAtualizarUltimaExecucaoVerificacaoDeExpiracao, new { HoraExecucao = horaExecucao });

            if (atualizacao == 0)
            {
                Connection.ExecuteScalar(SqlInserirExecucaoVerificacaoDeExpiracao, new { HoraExecucao = horaExecucao });
            }
        }

        /// <summary>
        /// With no row yet, QueryFirstOrDefault gives default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime RetornarUltimaExecucaoVerificacaoDeExpiracao()
        {
            string sql = "select HoraExecucao from certificadodigital.execucaoverificacaoexpiracao";
            var resultado = Connection.QueryFirstOrDefault<DateTime>(sql);
            return resultado;
        }
    }
}
