/*
 * Reads and writes rows of the certificadoempresa table on an Informix database. Each call opens a
 * fresh connection from the injected factory, and AutoMapper converts between
 * CertificadoEmpresaDataModel rows and CertificadoEmpresaVo objects. Supported operations catch
 * their exceptions and return them inside a Result, while the remaining interface members throw
 * NotSupportedException when called. Predicate lookups first try to turn the expression into a
 * parameterized WHERE clause; if that fails, they load the whole table and filter in memory.
 * AtualizarAsync chooses between insert and update by whether Id is zero, and new ids come from
 * GetNextId while a process-wide semaphore is held.
 */
using AutoMapper;
using Dapper;
using Informix.Net.Core;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Certificado.Infra.Data.Dapper.Expressions;
using TORRELIO.Certificado.Infra.Data.Dapper.Connections;
using TORRELIO.Space.Base.Database.Repositorio;
using TORRELIO.Space.Base.Domain.SharedKernel;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;

namespace TORRELIO.Certificado.Infra.Data.Dapper.CertificadoEmpresa;

/// <summary>
/// Implementação Dapper do repositório de Certificado para Informix SQL
/// </summary>
public class CertificadoEmpresaRepositoryDapper : ICertificadoEmpresaRepository
{
    /// <summary>
    /// Every public method asks the factory for a new connection and disposes it at the end of its
    /// using scope; no connection is kept in a field.
    /// </summary>
    private readonly IDapperConnectionFactory _connectionFactory;
    private readonly IMapper _mapper;
    /// <summary>
    /// Being static, this single-slot semaphore is shared by every instance in the process.
    /// AtualizarAsync holds it from reading the next id until the insert finishes, so two
    /// concurrent inserts in this process cannot compute the same MAX(id) + 1.
    /// </summary>
    private static readonly SemaphoreSlim _insertLock = new SemaphoreSlim(1, 1);

    /// <summary>
    /// Appended after the method name in each NotSupportedException message at the end of the
    /// class.
    /// </summary>
    private const string DAPPER_NOT_SUPPORTED = "Esta operação não é suportada na implementação Dapper. Use a implementação EF se necessário.";
    /// <summary>
    /// Dapper maps the returned columns onto CertificadoEmpresaDataModel properties by name, and
    /// SqlQueryBuilder appends its WHERE clause to this text.
    /// </summary>
    private const string SQL_SELECT_BASE = @"SELECT * FROM certificadoempresa";

    public CertificadoEmpresaRepositoryDapper(IDapperConnectionFactory connectionFactory, IMapper mapper)
    {
        _mapper = mapper;
        _connectionFactory = connectionFactory;
    }

    /// <summary>
    /// Loads the whole table and returns it mapped; the query and result are the same as the
    /// parameterless BuscarTodos below, without the console output on failure.
    /// </summary>
    public Result<Exception, IQueryable<CertificadoEmpresaVo>> BuscarTodosOld()
    {
        try
        {
            using var connection = _connectionFactory.CreateConnection();
            connection.Open();
            var sql = $"{SQL_SELECT_BASE}";
            // ToList reads every row while the connection is still open. The returned IQueryable
            // wraps an in-memory list, so further LINQ on it runs in memory rather than as SQL.
            var result = connection.Query<CertificadoEmpresaDataModel>(sql).ToList();
            return Result<Exception, IQueryable<CertificadoEmpresaVo>>.Of(_mapper.Map<List<CertificadoEmpresaVo>>(result).AsQueryable());
        }
        catch (Exception ex)
        {
            return Result<Exception, IQueryable<CertificadoEmpresaVo>>.Of(ex);
        }
    }
    public Result<Exception, IQueryable<CertificadoEmpresaVo>> BuscarTodos()
    {
        try
        {
            using var connection = _connectionFactory.CreateConnection();
            connection.Open();

            var sql = $"{SQL_SELECT_BASE}";

            var result = connection.Query<CertificadoEmpresaDataModel>(sql).ToList();

            return Result<Exception, IQueryable<CertificadoEmpresaVo>>.Of(
                _mapper.Map<List<CertificadoEmpresaVo>>(result).AsQueryable());
        }
        catch (Exception ex)
        {
            // Log detalhado do erro
            if (ex.InnerException != null)
            {
                // Only the inner message goes to the console; the full exception is still returned
                // to the caller inside the Result.
                Console.WriteLine($"  InnerException: {ex.InnerException.Message}");
            }

            return Result<Exception, IQueryable<CertificadoEmpresaVo>>.Of(ex);
        }
    }

    /// <summary>
    /// Inserts one row through a plain ADO.NET command whose ? markers bind by position, so the
    /// five parameters must be added in the same order as the column list. The id column is not in
    /// that list, and entity.Id is neither sent nor changed; the same entity instance is returned
    /// on success.
    /// </summary>
    public async Task<Result<Exception, CertificadoEmpresaVo>> AdicionarAsync(CertificadoEmpresaVo entity)
    {
        try
        {
            using var connection = _connectionFactory.CreateConnection();
            connection.Open();

            const string sql = @"INSERT INTO certificadoempresa (IdCertificado, cnpjempresastr, cnpjempresabase, cnpjempresaordem, cnpjempresadv)
                           VALUES (?, ?, ?, ?, ?)";

            using var command = connection.CreateCommand();
            command.CommandText = sql;

            var prmIdCertificado = command.CreateParameter();
            // IdCertificado is sent in its string form.
            prmIdCertificado.Value = entity.IdCertificado.ToString();
            command.Parameters.Add(prmIdCertificado);
  
            var prmcnpjempresastr = command.CreateParameter();
            // ADO.NET expects DBNull.Value, not null, to send SQL NULL, hence the coalescing on
            // every nullable column here and below.
            prmcnpjempresastr.Value = entity.CnpjEmpresaStr ?? (object)DBNull.Value;
            command.Parameters.Add(prmcnpjempresastr);

            var prmcnpjempresabase = command.CreateParameter();
            prmcnpjempresabase.Value = entity.CnpjEmpresaBase ?? (object)DBNull.Value;
            command.Parameters.Add(prmcnpjempresabase);
            
            var prmprmcnpjempresaordem = command.CreateParameter();
            prmprmcnpjempresaordem.Value = entity.CnpjEmpresaOrdem ?? (object)DBNull.Value;
            command.Parameters.Add(prmprmcnpjempresaordem);

            var prmprmcnpjempresadv = command.CreateParameter();
            prmprmcnpjempresadv.Value = entity.CnpjEmpresaDV ?? (object)DBNull.Value;
            command.Parameters.Add(prmprmcnpjempresadv);

            // The affected-row count is not inspected; a failed insert surfaces as an exception
            // caught below.
            command.ExecuteNonQuery();

            return Result<Exception, CertificadoEmpresaVo>.Of(entity);
        }
        catch (Exception ex)
        {
            return Result<Exception, CertificadoEmpresaVo>.Of(ex);
        }
    }

    /// <summary>Inserts (Id = 0) or updates the link, as the overload below does.</summary>
    public Task<Result<Exception, Unit>> AtualizarAsync(CertificadoEmpresaVo entity)
        => AtualizarAsync(entity, Array.Empty<Expression<Func<CertificadoEmpresaVo, object>>>());

    /// <summary>
    /// Example: an entity with Id 0 and a table whose highest id is 41 takes the lock, gets 42 from
    /// GetNextId, has its Id set to 42 on the caller's object, and is inserted with id 42. An
    /// entity with Id 7 skips the lock and runs UPDATE ... WHERE id = 7 on all five columns. If no
    /// row has id 7, nothing changes and success is still returned.
    /// </summary>
    public async Task<Result<Exception, Unit>> AtualizarAsync(CertificadoEmpresaVo entity, params Expression<Func<CertificadoEmpresaVo, object>>[] updatedProperties)
    {
        // Records whether this call acquired the semaphore, so finally releases it only in that
        // case; the update path never takes it.
        var lockTaken = false;
        try
        {
            // The as-cast yields null for any other connection type, which becomes the exception
            // below and is returned as a failed Result.
            using var connection = _connectionFactory.CreateConnection() as IfxConnection;
            if (connection == null)
            {
                throw new Exception("A conexão não é do tipo IfxConnection.");
            }
            await connection.OpenAsync();

            IfxCommand ifxCommand;

            // Cenário 1: Novo registro (Id = 0)
            if (entity.Id == 0)
            {
                // The lock is taken before the next id is read and is held until finally runs
                // after the insert.
                await _insertLock.WaitAsync();
                lockTaken = true;
                // GetNextId opens its own second connection, so the id lookup and the insert run
                // on different connections. Only the semaphore orders callers, and only within
                // this process.
                var nextId = GetNextId();
                // The id is written to the caller's entity before the insert executes, so the
                // caller sees the new id after the call returns.
                entity.Id = nextId;
                ifxCommand = new IfxCommand(
                    "INSERT INTO certificadoempresa (id, idcertificado, cnpjempresastr, cnpjempresabase, cnpjempresaordem, cnpjempresadv)\r\n" +
                    "                        VALUES (?, ?, ?, ?, ?, ?)",
                    connection
                );
                // These names are labels only; the ? markers bind by position, so the Add order
                // must match the INSERT column order.
                ifxCommand.Parameters.Add("@id", IfxType.BigInt).Value = entity.Id;
                ifxCommand.Parameters.Add("@idcertificado", IfxType.Char).Value = entity.IdCertificado.ToString();
                ifxCommand.Parameters.Add("@cnpjempresastr", IfxType.VarChar).Value = entity.CnpjEmpresaStr ?? (object)DBNull.Value;
                ifxCommand.Parameters.Add("@cnpjempresabase", IfxType.BigInt).Value = entity.CnpjEmpresaBase ?? (object)DBNull.Value;
                ifxCommand.Parameters.Add("@cnpjempresaordem", IfxType.Integer).Value = entity.CnpjEmpresaOrdem ?? (object)DBNull.Value;
                ifxCommand.Parameters.Add("@cnpjempresadv", IfxType.SmallInt).Value = entity.CnpjEmpresaDV ?? (object)DBNull.Value;
            }
            // Cenário 2: Atualização (Id > 0)
            else
            {
                ifxCommand = new IfxCommand(
                    @"UPDATE certificadoempresa
                        SET idcertificado = ?,
                            cnpjempresastr = ?,
                            cnpjempresabase = ?,
                            cnpjempresaordem = ?,
                            cnpjempresadv = ?
                        WHERE id = ?",
                    connection
                );
                ifxCommand.Parameters.Add("@idcertificado", IfxType.Char).Value = entity.IdCertificado.ToString();
                ifxCommand.Parameters.Add("@cnpjempresastr", IfxType.VarChar).Value = entity.CnpjEmpresaStr ?? (object)DBNull.Value;
                ifxCommand.Parameters.Add("@cnpjempresabase", IfxType.BigInt).Value = entity.CnpjEmpresaBase ?? (object)DBNull.Value;
                ifxCommand.Parameters.Add("@cnpjempresaordem", IfxType.Integer).Value = entity.CnpjEmpresaOrdem ?? (object)DBNull.Value;
                ifxCommand.Parameters.Add("@cnpjempresadv", IfxType.SmallInt).Value = entity.CnpjEmpresaDV ?? (object)DBNull.Value;
                // Id is added last because WHERE id = ? is the last marker in the UPDATE.
                ifxCommand.Parameters.Add("@id", IfxType.BigInt).Value = entity.Id;
            }

            // Debug: Exibir parâmetros antes da execução
            foreach (IfxParameter param in ifxCommand.Parameters)
            {
                // Writes every parameter name and value to the console before execution, on both
                // the insert and update paths.
                Console.WriteLine($"  {param.ParameterName}: {param.Value}");
            }

            // Executa com await para capturar exceções assíncronas
            await ifxCommand.ExecuteNonQueryAsync();

            // The method's return type lets Unit.Successful convert implicitly into a successful
            // Result.
            return Unit.Successful;
        }
        catch (Exception ex)
        {
            return Result<Exception, Unit>.Of(ex);
        }
        finally
        {
            if (lockTaken)
            {
                _insertLock.Release();
            }
        }
    }

    /// <summary>
    /// Returns the highest existing id plus one. For an empty table MAX gives NULL, COALESCE turns
    /// it into 0, and the result is 1; with ids 3 and 10 it returns 11. Any value at or below zero
    /// is forced to 1. Exceptions propagate to the catch in AtualizarAsync.
    /// </summary>
    private long GetNextId()
    {
        try
        {
            using var connection = _connectionFactory.CreateConnection();
            connection.Open();
            // The CAST makes MAX compare ids as INTEGER values.
            long nextId = connection.QueryFirstOrDefault<long>(
                "SELECT COALESCE(MAX(CAST(id AS INTEGER)), 0) + 1 FROM certificadoempresa");
            return nextId <= 0 ? 1 : nextId;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Inserts each entity with its own command on one shared connection, using the same five
    /// columns as AdicionarAsync without id. There is no transaction, so rows inserted before a
    /// failing item remain and the failure is returned. Work runs synchronously and is wrapped with
    /// Task.FromResult; an empty sequence executes nothing and returns success.
    /// </summary>
    public Task<Result<Exception, Unit>> AtualizarRangeAsync(IEnumerable<CertificadoEmpresaVo> entities)
    {
        try
        {
            using var connection = _connectionFactory.CreateConnection();
            connection.Open();

            const string sql = @"INSERT INTO certificadoempresa (IdCertificado, cnpjempresastr, cnpjempresabase, cnpjempresaordem, cnpjempresadv)
                    VALUES (?, ?, ?, ?, ?)";

            // Accumulates affected rows across the loop; the total is not part of the returned
            // Result.
            int totalRows = 0;
            foreach (var entity in entities)
            {
                using var command = connection.CreateCommand();
                command.CommandText = sql;

                var param1 = command.CreateParameter();
                param1.Value = entity.IdCertificado.ToString();
                command.Parameters.Add(param1);

                // Despite the numbering, the parameters are added in column order (str, base,
                // ordem, dv), which is the order the ? markers bind.
                var param3 = command.CreateParameter();
                param3.Value = entity.CnpjEmpresaStr ?? (object)DBNull.Value;
                command.Parameters.Add(param3);
                
                var param2 = command.CreateParameter();
                param2.Value = entity.CnpjEmpresaBase ?? (object)DBNull.Value;
                command.Parameters.Add(param2);

                var param4 = command.CreateParameter();
                param4.Value = entity.CnpjEmpresaOrdem ?? (object)DBNull.Value;
                command.Parameters.Add(param4);

                var param5 = command.CreateParameter();
                param5.Value = entity.CnpjEmpresaDV ?? (object)DBNull.Value;
                command.Parameters.Add(param5);

                var rows = command.ExecuteNonQuery();
                totalRows += rows;
            }

            return Task.FromResult(Result<Exception, Unit>.Of(Unit.Successful));
        }
        catch (Exception ex)
        {
            return Task.FromResult(Result<Exception, Unit>.Of(ex));
        }
    }
    /// <summary>
    /// Returns the first match, but the two paths differ when nothing matches. The SQL path returns
    /// a successful Result holding null, while the in-memory path returns a failed Result carrying
    /// a not-found exception.
    /// </summary>
    public async Task<Result<Exception, CertificadoEmpresaVo>> BuscarAsync(Expression<Func<CertificadoEmpresaVo, bool>> predicate)
    {
        try
        {
            using var connection = _connectionFactory.CreateConnection();
            connection.Open();

            // Tries to translate the predicate over CertificadoEmpresaVo into conditions on
            // CertificadoEmpresaDataModel; a null result or an empty condition list selects the
            // in-memory path.
            var extractor = new PredicateExtractor();
            var predicateResult = extractor.TentarExtrairPredicado<CertificadoEmpresaVo, CertificadoEmpresaDataModel>(predicate);

            if (predicateResult != null && predicateResult.Conditions.Count > 0)
            {
                // Usar SQL construído
                var sqlResult = SqlQueryBuilder.BuildWhereClause(SQL_SELECT_BASE, predicateResult);
                // Values travel in sqlResult.Parameters rather than inside the SQL text. Without
                // an ORDER BY, the first row is whichever row the database returns first.
                var result = await connection.QueryFirstOrDefaultAsync<CertificadoEmpresaDataModel>(
                    sqlResult.Sql,
                    sqlResult.Parameters
                );

                if (result == null)
                {
                    return Result<Exception, CertificadoEmpresaVo>.Of((CertificadoEmpresaVo)null);
                }

                return Result<Exception, CertificadoEmpresaVo>.Of(_mapper.Map<CertificadoEmpresaVo>(result));
            }
            else
            {
                // Fallback: carregar tudo e filtrar em memória
                var allResults = (await connection.QueryAsync<CertificadoEmpresaDataModel>(SQL_SELECT_BASE)).ToList();
                var mappedResults = _mapper.Map<List<CertificadoEmpresaVo>>(allResults);
                // Compiling evaluates the original expression against the mapped objects, so any
                // predicate works here at the cost of reading every row.
                var compiledPredicate = predicate.Compile();
                var filtered = mappedResults.FirstOrDefault(compiledPredicate);

                if (filtered == null)
                {
                    return Result<Exception, CertificadoEmpresaVo>.Of(new Exception("CertificadoEmpresa não encontrado"));
                }

                return Result<Exception, CertificadoEmpresaVo>.Of(filtered);
            }
        }
        catch (Exception ex)
        {
            return Result<Exception, CertificadoEmpresaVo>.Of(ex);
        }
    }

    /// <summary>
    /// Uses the same two-path strategy as BuscarAsync but returns every match; when nothing
    /// matches, both paths return a successful empty sequence.
    /// </summary>
    public Result<Exception, IQueryable<CertificadoEmpresaVo>> BuscarTodos(Expression<Func<CertificadoEmpresaVo, bool>> predicate)
    {
        try
        {
            using var connection = _connectionFactory.CreateConnection();
            connection.Open();

            // Construir SQL com WHERE
            var extractor = new PredicateExtractor();
            var predicateResult = extractor.TentarExtrairPredicado<CertificadoEmpresaVo, CertificadoEmpresaDataModel>(predicate);

            if (predicateResult != null && predicateResult.Conditions.Count > 0)
            {
                var sqlResult = SqlQueryBuilder.BuildWhereClause(SQL_SELECT_BASE, predicateResult);
                var result = connection.Query<CertificadoEmpresaDataModel>(sqlResult.Sql, sqlResult.Parameters).ToList();
                return Result<Exception, IQueryable<CertificadoEmpresaVo>>.Of(
                    _mapper.Map<List<CertificadoEmpresaVo>>(result).AsQueryable());
            }
            else
            {
                // Fallback para filtragem em memória se não conseguir extrair condições SQL
                var result = connection.Query<CertificadoEmpresaDataModel>(SQL_SELECT_BASE).ToList();
                var mappedResults = _mapper.Map<List<CertificadoEmpresaVo>>(result);
                var compiledPredicate = predicate.Compile();
                var filtered = mappedResults.Where(compiledPredicate).ToList();

                return Result<Exception, IQueryable<CertificadoEmpresaVo>>.Of(filtered.AsQueryable());
            }
        }
        catch (Exception ex)
        {
            return Result<Exception, IQueryable<CertificadoEmpresaVo>>.Of(ex);
        }
    }

    /// <summary>
    /// These members throw as soon as they are called instead of returning a failed Result or a
    /// faulted Task, so the exception reaches the caller at the call site.
    /// </summary>
    public Task<Result<Exception, Unit>> AdicionarRangeAsync(IEnumerable<CertificadoEmpresaVo> entities) =>
        throw new NotSupportedException($"AdicionarRangeAsync: {DAPPER_NOT_SUPPORTED}");

    public Task<Result<Exception, Unit>> RemoverAsync(CertificadoEmpresaVo entity) =>
        throw new NotSupportedException($"RemoverAsync: {DAPPER_NOT_SUPPORTED}");

    public Task<Result<Exception, Unit>> RemoverRangeAsync(IEnumerable<CertificadoEmpresaVo> entities) =>
        throw new NotSupportedException($"RemoverRangeAsync: {DAPPER_NOT_SUPPORTED}");

    public Task<Result<Exception, Unit>> RemoverAsync(Expression<Func<CertificadoEmpresaVo, bool>> predicate) =>
        throw new NotSupportedException($"RemoverAsync com predicado: {DAPPER_NOT_SUPPORTED}");

    /// <summary>
    /// Lookup by id throws here; a predicate on Id passed to BuscarAsync is the supported way to
    /// reach one row.
    /// </summary>
    public Task<Result<Exception, CertificadoEmpresaVo>> BuscarPorIdAsync(long id) =>
        throw new NotSupportedException($"BuscarPorIdAsync: {DAPPER_NOT_SUPPORTED}");

    public Task<Result<Exception, CertificadoEmpresaVo>> BuscarPorIdIncludeAsync(long id, params Expression<Func<CertificadoEmpresaVo, object>>[] toIncludeProperties) =>
        throw new NotSupportedException($"BuscarPorIdIncludeAsync: {DAPPER_NOT_SUPPORTED}");

    public Result<Exception, IQueryable<CertificadoEmpresaVo>> BuscarTodosInclude<TProperty>(
        Expression<Func<CertificadoEmpresaVo, bool>> predicate,
        params Expression<Func<CertificadoEmpresaVo, TProperty>>[] toIncludeProperties) =>
        throw new NotSupportedException($"BuscarTodosInclude: {DAPPER_NOT_SUPPORTED}");
}
