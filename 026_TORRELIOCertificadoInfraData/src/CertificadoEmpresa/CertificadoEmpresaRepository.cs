/*
 * Reads company-certificate rows through CertificadoDbContext, building on the shared base
 * repository. BuscarAsync loads the matching rows without tracking and returns the first one. Any
 * exception is caught and returned inside the Result rather than thrown. Both BuscarTodos
 * overloads open a read-committed transaction, wrap the entity set as a Result and commit before
 * returning it.
 */
using Microsoft.EntityFrameworkCore;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Certificado.Infra.Data.Contexts;
using TORRELIO.Space.Base.Database.Repositorio;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Extensions;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Infra.Data.CertificadoEmpresa;

public class CertificadoEmpresaRepository : RepositorioBase<CertificadoEmpresaVo, CertificadoDbContext>, ICertificadoEmpresaRepository
{
    public CertificadoEmpresaRepository(CertificadoDbContext context) : base(context) { }

    public override async Task<Result<Exception, CertificadoEmpresaVo>> BuscarAsync(System.Linq.Expressions.Expression<Func<CertificadoEmpresaVo, bool>> predicate)
    {
        try
        {
            var query = _context.Set<CertificadoEmpresaVo>()
                                        .AsNoTracking()
                                        .Where(predicate);

            // Every match is loaded before FirstOrDefault runs, so a broad predicate pulls all
            // matching rows into memory. When nothing matches, null is passed to Result.Of.
            return Result<Exception, CertificadoEmpresaVo>.Of((await query.ToListAsync()).FirstOrDefault());
        }
        catch (Exception e)
        {
            return Result<Exception, CertificadoEmpresaVo>.Of(e);
        }
    }

    public Result<Exception, System.Linq.IQueryable<CertificadoEmpresaVo>> BuscarTodos()
    {
        using var transaction = _context.Contexto.Database.BeginTransaction(IsolationLevel.ReadCommitted);
        // Unlike the filtered overload below, this one leaves change tracking on for the returned
        // entities.
        var item = _context.Set<CertificadoEmpresaVo>().AsResult();
#pragma warning disable CA2007
        transaction.Commit();
#pragma warning restore CA2007
        return item;
    }
    public Result<Exception, System.Linq.IQueryable<CertificadoEmpresaVo>> BuscarTodos(System.Linq.Expressions.Expression<Func<CertificadoEmpresaVo, bool>> predicate)
    {
        using var transaction = _context.Contexto.Database.BeginTransaction(IsolationLevel.ReadCommitted);
        // The predicate comes before AsNoTracking, so the filter is part of the query sent to the
        // database.
        var item = _context.Set<CertificadoEmpresaVo>().Where(predicate).AsNoTracking().AsResult();
#pragma warning disable CA2007
        transaction.Commit();
#pragma warning restore CA2007
        return item;
    }
}
