/*
 * Stores and reads digital certificate records in an IBM Informix table named certificado. Reads
 * go through Dapper. When PredicateExtractor can turn a LINQ predicate into conditions,
 * SqlQueryBuilder builds a WHERE clause; otherwise the whole table is loaded and the compiled
 * predicate runs in memory. Writes use raw IfxCommand objects with positional ? parameters, so the
 * order of the Parameters.Add calls must match the order of the placeholders. Every implemented
 * method opens and disposes its own connection and returns failures inside Result, while the
 * unsupported members throw NotSupportedException directly.
 */
using AutoMapper;
using Dapper;
using Informix.Net.Core;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Infra.Data.Dapper.Connections;
using TORRELIO.Certificado.Infra.Data.Dapper.Expressions;
using TORRELIO.Space.Base.Database.Repositorio;
using TORRELIO.Space.Base.Domain.SharedKernel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Infra.Data.Dapper.CertificadoDigital
{
    /// <summary>
    /// Implementação Dapper do repositório de Certificado para IBM Informix.
    /// </summary>
    public class CertificadoRepositoryDapper : ICertificadoRepository
    {
        /// <summary>
        /// Each implemented method calls CreateConnection anew; the write methods also require the
        /// created object to be an IfxConnection.
        /// </summary>
        private readonly IDapperConnectionFactory _connectionFactory;
        /// <summary>
        /// Maps CertificadoDataModel rows to CertificadoVo on reads and CertificadoVo to
        /// CertificadoDataModel on writes.
        /// </summary>
        private readonly IMapper _mapper;

        #region Mensagens de Erro

        /// <summary>
        /// Shared suffix for the NotSupportedException messages, which are thrown to the caller
        /// instead of being wrapped in a Result.
        /// </summary>
        private const string DAPPER_NOT_SUPPORTED = "Esta operação não é suportada na implementação Dapper. Use a implementação EF se necessário.";

        #endregion

        #region SQL Queries

        // Tabela: certificado

        private const string SQL_SELECT_BASE = "SELECT * FROM certificado";

        #endregion

        /// <summary>
        /// No null checks here. A null dependency only fails once a method uses it, and inside the
        /// try blocks that exception is returned as a failed Result.
        /// </summary>
        public CertificadoRepositoryDapper(
            IDapperConnectionFactory connectionFactory,
            IMapper mapper)
        {
            _connectionFactory = connectionFactory;
            _mapper = mapper;
        }

        #region Métodos do Repositório

        /// <summary>
        /// Returns the first matching certificate, but the two paths report "not found"
        /// differently. The SQL path returns a successful Result holding null, while the in-memory
        /// path returns a failed Result with "Certificado não encontrado". Callers must handle
        /// both.
        /// </summary>
        public async Task<Result<Exception, CertificadoVo>> BuscarAsync(
            Expression<Func<CertificadoVo, bool>> predicate)
        {
            // Checked before any connection is opened, and returned as a failure instead of
            // thrown.
            if (predicate == null)
            {
                return Result<Exception, CertificadoVo>.Of(
                    new ArgumentNullException(nameof(predicate), "O predicado não pode ser nulo"));
            }

            try
            {
                // Opened synchronously here, unlike the write methods, which use OpenAsync.
                using var connection = _connectionFactory.CreateConnection();
                connection.Open();

                // Tenta extrair predicado de expressão simples
                var extractor = new PredicateExtractor();
                // Translates the predicate into conditions on CertificadoDataModel columns. A null
                // result means it could not be translated.
                var predicateResult = extractor.TentarExtrairPredicado<CertificadoVo, CertificadoDataModel>(predicate);

                // A non-null result with zero conditions also falls through to the in-memory path,
                // so an untranslatable predicate never reaches SQL.
                if (predicateResult != null && predicateResult.Conditions.Count > 0)
                {
                    // Predicado simples - executa query no banco
                    var queryResult = SqlQueryBuilder.BuildWhereClause(SQL_SELECT_BASE, predicateResult);
                    // SQL_SELECT_BASE has no ORDER BY, so when several rows match, the database
                    // decides which one comes back first.
                    var certificadoDataModel = await connection.QueryFirstOrDefaultAsync<CertificadoDataModel>(
                        queryResult.Sql, queryResult.Parameters);

                    if (certificadoDataModel == null)
                    {
                        // A missing row counts as success with a null value, not as an error.
                        return Result<Exception, CertificadoVo>.Of((CertificadoVo)null);
                    }

                    var certificado = _mapper.Map<CertificadoVo>(certificadoDataModel);
                    return Result<Exception, CertificadoVo>.Of(certificado);
                }
                else
                {
                    // Predicado complexo - busca tudo e filtra em memória
                    var todosCertificados = await connection.QueryAsync<CertificadoDataModel>(SQL_SELECT_BASE);
                    // Loads and maps the entire table before filtering, so the cost grows with the
                    // number of rows.
                    var listaCertificados = _mapper.Map<List<CertificadoVo>>(todosCertificados.ToList());

                    // Aplica o predicado original em memória
                    var predicadoCompilado = predicate.Compile();
                    // The predicate runs against the mapped CertificadoVo objects, not the data
                    // models.
                    var certificadoFiltrado = listaCertificados.FirstOrDefault(predicadoCompilado);

                    if (certificadoFiltrado == null)
                    {
                        // Unlike the SQL path above, no match here is reported as a failure.
                        return Result<Exception, CertificadoVo>.Of(
                            new Exception("Certificado não encontrado"));
                    }

                    return Result<Exception, CertificadoVo>.Of(certificadoFiltrado);
                }
            }
            catch (Exception ex)
            {
                // Connection, SQL and mapping errors, and exceptions thrown by the compiled
                // predicate itself, all end up here as a failed Result.
                return Result<Exception, CertificadoVo>.Of(ex);
            }
        }

        public Result<Exception, IQueryable<CertificadoVo>> BuscarTodosInclude<TProperty>(
            Expression<Func<CertificadoVo, bool>> predicate, 
            params Expression<Func<CertificadoVo, TProperty>>[] toIncludeProperties)
        {
            // Throws synchronously, so callers do not get a failed Result for this member.
            throw new NotSupportedException($"BuscarTodosInclude: {DAPPER_NOT_SUPPORTED}");
        }

        /// <summary>
        /// Inserts one row. If the entity's Id is empty, a new Guid is assigned to the caller's own
        /// instance, and that same instance is returned on success.
        /// </summary>
        public async Task<Result<Exception, CertificadoVo>> AdicionarAsync(CertificadoVo entity)
        {
            try
            {
                // The as cast yields null for any other connection type. The exception thrown
                // below is caught by this method's catch and returned as a failure.
                using var connection = _connectionFactory.CreateConnection() as IfxConnection;
                if (connection == null)
                {
                    throw new Exception("A conexão não é do tipo IfxConnection.");
                }

                await connection.OpenAsync();

                // Gera novo ID se não foi definido
                if (entity.Id == Guid.Empty)
                {
                    // Assigned before mapping so the data model carries the same Id. The caller's
                    // entity keeps this Id even if the insert later fails.
                    entity.Id = Guid.NewGuid();
                }

                var dataModel = _mapper.Map<CertificadoDataModel>(entity);

                // The nineteen ? placeholders are bound in the order the parameters are added
                // below, so columns and Add calls must stay in the same sequence.
                var sql = """
                    INSERT INTO certificado (id, certificado, "senha", nomeamigavel, dataexpiracao, alerta7dias, alerta15dias, alerta30dias, alerta45dias, dataalteracao, ativo, cnpjstr, cnpjbase, cnpjordem, cnpjdv, chavecertificado, chavesenha, numeroserie, nome)
                                       VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)
                    """;

                using var cmd = new IfxCommand(sql, connection);
                // The Guid is stored as text via ToString(), for example
                // "3f2504e0-4f89-11d3-9a0c-0305e82c3301" (36 characters).
                cmd.Parameters.Add("@id", IfxType.VarChar).Value = dataModel.Id.ToString();
                // A null certificate is written as an empty blob, not as NULL, unlike the nullable
                // text and number columns below.
                cmd.Parameters.Add("@certificado", IfxType.Blob).Value = dataModel.Certificado ?? Array.Empty<byte>();
                cmd.Parameters.Add("@senha", IfxType.LVarChar).Value = dataModel.Senha ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nomeamigavel", IfxType.LVarChar).Value = dataModel.NomeAmigavel ?? (object)DBNull.Value;
                // The expiration and four alert dates are assigned directly, without the DBNull
                // substitution used for DataAlteracao.
                cmd.Parameters.Add("@dataexpiracao", IfxType.DateTime).Value = dataModel.DataExpiracao;
                cmd.Parameters.Add("@alerta7dias", IfxType.DateTime).Value = dataModel.Alerta7Dias;
                cmd.Parameters.Add("@alerta15dias", IfxType.DateTime).Value = dataModel.Alerta15Dias;
                cmd.Parameters.Add("@alerta30dias", IfxType.DateTime).Value = dataModel.Alerta30Dias;
                cmd.Parameters.Add("@alerta45dias", IfxType.DateTime).Value = dataModel.Alerta45Dias;
                cmd.Parameters.Add("@dataalteracao", IfxType.DateTime).Value = dataModel.DataAlteracao ?? (object)DBNull.Value;
                cmd.Parameters.Add("@ativo", IfxType.SmallInt).Value = dataModel.Ativo;
                cmd.Parameters.Add("@cnpjstr", IfxType.LVarChar).Value = dataModel.CnpjStr ?? (object)DBNull.Value;
                // Each CNPJ part is sent as DBNull when absent. Rows with NULL parts are never
                // matched by DesativarOutrosCertificadosAsync, because its = comparisons do not
                // match NULL.
                cmd.Parameters.Add("@cnpjbase", IfxType.BigInt).Value = dataModel.CnpjBase ?? (object)DBNull.Value;
                // cnpjordem is bound as Decimal here and in the update methods, so its type stays
                // the same across all writes.
                cmd.Parameters.Add("@cnpjordem", IfxType.Decimal).Value = dataModel.CnpjOrdem ?? (object)DBNull.Value;
                cmd.Parameters.Add("@cnpjdv", IfxType.SmallInt).Value = dataModel.CnpjDV ?? (object)DBNull.Value;
                cmd.Parameters.Add("@chavecertificado", IfxType.LVarChar).Value = dataModel.ChaveCertificado ?? (object)DBNull.Value;
                cmd.Parameters.Add("@chavesenha", IfxType.LVarChar).Value = dataModel.ChaveSenha ?? (object)DBNull.Value;
                cmd.Parameters.Add("@numeroserie", IfxType.LVarChar).Value = dataModel.NumeroSerie ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nome", IfxType.LVarChar).Value = dataModel.Nome ?? (object)DBNull.Value;

                // DEBUG: Mostra os parâmetros antes da execução
                foreach (IfxParameter param in cmd.Parameters)
                {
                    // The byte[] test runs first, so the certificate blob is always reported by
                    // size regardless of its name.
                    if (param.Value is byte[] byteArray)
                    {
                        Console.WriteLine($"  {param.ParameterName}: {byteArray.Length} bytes");
                    }
                    else if (param.ParameterName == "@senha" || param.ParameterName == "@chavesenha" || param.ParameterName == "@chavecertificado")
                    {
                        Console.WriteLine($"  {param.ParameterName}: ***");
                    }
                    else
                    {
                        // Every other value, including CNPJ parts, dates and the Id, is printed as
                        // is.
                        Console.WriteLine($"  {param.ParameterName}: {param.Value}");
                    }
                }

                // The affected-row count is ignored. The insert counts as successful whenever no
                // exception is raised.
                await cmd.ExecuteNonQueryAsync();

                // Para Informix, retornamos a entidade original com o ID gerado
                return Result<Exception, CertificadoVo>.Of(entity);
            }
            catch (Exception ex)
            {
                // On failure the entity may already hold the Guid generated above.
                return Result<Exception, CertificadoVo>.Of(ex);
            }
        }

        /// <summary>
        /// Throws instead of returning a Result, as the other unsupported members do.
        /// </summary>
        public Task<Result<Exception, Unit>> AdicionarRangeAsync(IEnumerable<CertificadoVo> entities)
        {
            throw new NotSupportedException($"AdicionarRangeAsync: {DAPPER_NOT_SUPPORTED}");
        }
        /// <summary>
        /// Partial updates are not offered. Use the full-entity overload below, which rewrites
        /// every column.
        /// </summary>
        public Task<Result<Exception, Unit>> AtualizarAsync(
            CertificadoVo entity,
            params Expression<Func<CertificadoVo, object>>[] updatedProperties)
        {
            throw new NotSupportedException($"AtualizarAsync com propriedades específicas: {DAPPER_NOT_SUPPORTED}");
        }

        /// <summary>
        /// Rewrites every column of the row whose id equals entity.Id. Null properties become NULL,
        /// except the certificate, which becomes an empty blob.
        /// </summary>
        public async Task<Result<Exception, Unit>> AtualizarAsync(CertificadoVo entity)
        {
            // Both validations run before a connection is opened and are returned as failures.
            if (entity == null)
            {
                return Result<Exception, Unit>.Of(
                    new ArgumentNullException(nameof(entity), "A entidade não pode ser nula"));
            }

            // An empty Id would never match a stored row, so it is rejected up front instead of
            // reporting zero rows updated.
            if (entity.Id == Guid.Empty)
            {
                return Result<Exception, Unit>.Of(
                    new ArgumentException("O ID da entidade não pode ser vazio", nameof(entity)));
            }

            try
            {
                // Same IfxConnection requirement as AdicionarAsync; any other connection type
                // becomes a failed Result.
                using var connection = _connectionFactory.CreateConnection() as IfxConnection;
                if (connection == null)
                {
                    throw new Exception("A conexão não é do tipo IfxConnection.");
                }

                await connection.OpenAsync();

                var dataModel = _mapper.Map<CertificadoDataModel>(entity);

                // The id placeholder sits in the WHERE clause after the eighteen SET placeholders,
                // so @id must be added last, unlike in the insert.
                var sql = """
                    UPDATE certificado 
                           SET certificado = ?, 
                               "senha" = ?, 
                               nomeamigavel = ?, 
                               dataexpiracao = ?, 
                               alerta7dias = ?, 
                               alerta15dias = ?, 
                               alerta30dias = ?, 
                               alerta45dias = ?, 
                               dataalteracao = ?, 
                               ativo = ?,
                               cnpjstr = ?,
                               cnpjbase = ?,
                               cnpjordem = ?,
                               cnpjdv = ?, 
                               chavecertificado = ?, 
                               chavesenha = ?, 
                               numeroserie = ?, 
                               nome = ? 
                           WHERE id = ?
                    """;

                using var cmd = new IfxCommand(sql, connection);
                // Binding order matches the SET list exactly; reordering a line here without
                // reordering the SQL would write values into the wrong columns.
                cmd.Parameters.Add("@certificado", IfxType.Blob).Value = dataModel.Certificado ?? Array.Empty<byte>();
                cmd.Parameters.Add("@senha", IfxType.LVarChar).Value = dataModel.Senha ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nomeamigavel", IfxType.LVarChar).Value = dataModel.NomeAmigavel ?? (object)DBNull.Value;
                cmd.Parameters.Add("@dataexpiracao", IfxType.DateTime).Value = dataModel.DataExpiracao;
                cmd.Parameters.Add("@alerta7dias", IfxType.DateTime).Value = dataModel.Alerta7Dias;
                cmd.Parameters.Add("@alerta15dias", IfxType.DateTime).Value = dataModel.Alerta15Dias;
                cmd.Parameters.Add("@alerta30dias", IfxType.DateTime).Value = dataModel.Alerta30Dias;
                cmd.Parameters.Add("@alerta45dias", IfxType.DateTime).Value = dataModel.Alerta45Dias;
                cmd.Parameters.Add("@dataalteracao", IfxType.DateTime).Value = dataModel.DataAlteracao ?? (object)DBNull.Value;
                cmd.Parameters.Add("@ativo", IfxType.SmallInt).Value = dataModel.Ativo;
                cmd.Parameters.Add("@cnpjstr", IfxType.LVarChar).Value = dataModel.CnpjStr ?? (object)DBNull.Value;
                cmd.Parameters.Add("@cnpjbase", IfxType.BigInt).Value = dataModel.CnpjBase ?? (object)DBNull.Value;
                cmd.Parameters.Add("@cnpjordem", IfxType.Decimal).Value = dataModel.CnpjOrdem ?? (object)DBNull.Value;
                cmd.Parameters.Add("@cnpjdv", IfxType.SmallInt).Value = dataModel.CnpjDV ?? (object)DBNull.Value;
                cmd.Parameters.Add("@chavecertificado", IfxType.LVarChar).Value = dataModel.ChaveCertificado ?? (object)DBNull.Value;
                cmd.Parameters.Add("@chavesenha", IfxType.LVarChar).Value = dataModel.ChaveSenha ?? (object)DBNull.Value;
                cmd.Parameters.Add("@numeroserie", IfxType.LVarChar).Value = dataModel.NumeroSerie ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nome", IfxType.LVarChar).Value = dataModel.Nome ?? (object)DBNull.Value;
                // Must stay the final Add so it binds to the WHERE id = ? placeholder.
                cmd.Parameters.Add("@id", IfxType.VarChar).Value = dataModel.Id.ToString();

                // The number of affected rows distinguishes a missing certificate from a
                // successful update.
                var rowsAffected = await cmd.ExecuteNonQueryAsync();

                // Zero rows means no record has this Id in its text form, and this is reported as
                // a failure.
                if (rowsAffected == 0)
                {
                    return Result<Exception, Unit>.Of(
                        new Exception("Nenhum registro foi atualizado. O certificado pode não existir."));
                }

                // Success carries no value; callers only need to check for failure.
                return Unit.Successful;
            }
            catch (Exception ex)
            {
                return Result<Exception, Unit>.Of(ex);
            }
        }

        /// <summary>
        /// Sets ativo = 0 on every other certificate with the same CNPJ base, order and check
        /// digits. The row with idCertificadoAtivo is left untouched and is not set active here.
        /// Zero affected rows still counts as success.
        /// </summary>
        public async Task<Result<Exception, Unit>> DesativarOutrosCertificadosAsync(
            Guid idCertificadoAtivo,
            long cnpjBase,
            int cnpjOrdem,
            byte cnpjDV)
        {
            try
            {
                using var connection = _connectionFactory.CreateConnection() as IfxConnection;
                if (connection == null)
                {
                    throw new Exception("A conexão não é do tipo IfxConnection.");
                }

                await connection.OpenAsync();

                // Bound in order: id, cnpjbase, cnpjordem, cnpjdv. For example, id A with CNPJ
                // parts 12345678/1/95 deactivates rows B and C with those same parts, but not A.
                var sql = "UPDATE certificado SET ativo = 0 WHERE id != ? AND cnpjbase = ? AND cnpjordem = ? AND cnpjdv = ?";

                using var cmd = new IfxCommand(sql, connection);
                // Compared as text, in the same string form that AdicionarAsync stores.
                cmd.Parameters.Add("@id", IfxType.VarChar).Value = idCertificadoAtivo.ToString();
                cmd.Parameters.Add("@cnpjbase", IfxType.BigInt).Value = cnpjBase;
                // The int and byte arguments are bound as Decimal and SmallInt, the same types
                // used on insert and update.
                cmd.Parameters.Add("@cnpjordem", IfxType.Decimal).Value = cnpjOrdem;
                cmd.Parameters.Add("@cnpjdv", IfxType.SmallInt).Value = cnpjDV;

                // The affected-row count is not checked.
                await cmd.ExecuteNonQueryAsync();

                return Unit.Successful;
            }
            catch (Exception ex)
            {
                return Result<Exception, Unit>.Of(ex);
            }
        }

        public Task<Result<Exception, Unit>> AtualizarRangeAsync(IEnumerable<CertificadoVo> entities)
        {
            // Throws synchronously; to change many entities, call the single-entity methods in
            // turn.
            throw new NotSupportedException($"AtualizarRangeAsync: {DAPPER_NOT_SUPPORTED}");
        }

        public Task<Result<Exception, Unit>> RemoverAsync(CertificadoVo entity)
        {
            // Removal is not implemented in this repository, in any overload.
            throw new NotSupportedException($"RemoverAsync: {DAPPER_NOT_SUPPORTED}");
        }

        public Task<Result<Exception, Unit>> RemoverRangeAsync(IEnumerable<CertificadoVo> entities)
        {
            throw new NotSupportedException($"RemoverRangeAsync: {DAPPER_NOT_SUPPORTED}");
        }

        public Task<Result<Exception, Unit>> RemoverAsync(Expression<Func<CertificadoVo, bool>> predicate)
        {
            throw new NotSupportedException($"RemoverAsync com predicado: {DAPPER_NOT_SUPPORTED}");
        }

        public Task<Result<Exception, CertificadoVo>> BuscarPorIdAsync(long id)
        {
            // The long id parameter does not match the Guid keys used elsewhere in this class, and
            // the call always throws.
            throw new NotSupportedException($"BuscarPorIdAsync: {DAPPER_NOT_SUPPORTED}");
        }

        public Task<Result<Exception, CertificadoVo>> BuscarPorIdIncludeAsync(
            long id,
            params Expression<Func<CertificadoVo, object>>[] toIncludeProperties)
        {
            throw new NotSupportedException($"BuscarPorIdIncludeAsync: {DAPPER_NOT_SUPPORTED}");
        }

        /// <summary>
        /// Loads all rows, maps them, and returns them sorted by DataExpiracao from latest to
        /// earliest.
        /// </summary>
        public Result<Exception, IQueryable<CertificadoVo>> BuscarTodos()
        {
            try
            {
                using var connection = _connectionFactory.CreateConnection();
                connection.Open();

                // ToList runs the query while the connection is still open, before it is disposed.
                var certificadosDataModel = connection.Query<CertificadoDataModel>(SQL_SELECT_BASE).ToList();
                var certificados = _mapper.Map<List<CertificadoVo>>(certificadosDataModel);

                // Ordena por DataExpiracao (decrescente)
                var certificadosOrdenados = certificados.AsQueryable().OrderByDescending(x => x.DataExpiracao);

                return Result<Exception, IQueryable<CertificadoVo>>.Of(certificadosOrdenados);
            }
            catch (Exception ex)
            {
                return Result<Exception, IQueryable<CertificadoVo>>.Of(ex);
            }
        }

        /// <summary>
        /// Same two-path filtering as BuscarAsync but returns every match, unsorted. A null
        /// predicate is not checked here, and any exception it causes is caught and returned as a
        /// failure.
        /// </summary>
        public Result<Exception, IQueryable<CertificadoVo>> BuscarTodos(
            Expression<Func<CertificadoVo, bool>> predicate)
        {
            try
            {
                using var connection = _connectionFactory.CreateConnection();
                connection.Open();

                // Tenta extrair predicado de expressão simples
                var extractor = new PredicateExtractor();
                var predicateResult = extractor.TentarExtrairPredicado<CertificadoVo, CertificadoDataModel>(predicate);

                // Filled by either path. The in-memory path returns early, so only SQL results
                // reach the mapping at the end.
                List<CertificadoDataModel> resultado;

                if (predicateResult != null && predicateResult.Conditions.Count > 0)
                {
                    // Predicado simples - executa query no banco
                    var queryResult = SqlQueryBuilder.BuildWhereClause(SQL_SELECT_BASE, predicateResult);
                    // The SQL path returns only the matching rows from the database.
                    resultado = connection.Query<CertificadoDataModel>(queryResult.Sql, queryResult.Parameters).ToList();
                }
                else
                {
                    // Predicado complexo - busca tudo e filtra em memória
                    resultado = connection.Query<CertificadoDataModel>(SQL_SELECT_BASE).ToList();
                    // The whole table is mapped before filtering, as in BuscarAsync.
                    var listaCertificados = _mapper.Map<List<CertificadoVo>>(resultado);

                    // Aplica o predicado original em memória
                    var predicadoCompilado = predicate.Compile();
                    // ToList applies the filter immediately, so the predicate runs while inside
                    // the try block.
                    var certificadosFiltrados = listaCertificados.Where(predicadoCompilado).ToList();

                    // An empty list is a successful Result, not an error, unlike BuscarAsync's
                    // in-memory path.
                    return Result<Exception, IQueryable<CertificadoVo>>.Of(certificadosFiltrados.AsQueryable());
                }

                // Maps only the rows selected by the generated WHERE clause.
                var certificados = _mapper.Map<List<CertificadoVo>>(resultado);
                return Result<Exception, IQueryable<CertificadoVo>>.Of(certificados.AsQueryable());
            }
            catch (Exception ex)
            {
                // Query, mapping and predicate errors all become a failed Result here.
                return Result<Exception, IQueryable<CertificadoVo>>.Of(ex);
            }
        }

        #endregion
    }
}
