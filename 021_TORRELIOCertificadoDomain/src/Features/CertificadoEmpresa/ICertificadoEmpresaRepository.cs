/*
 * Declares queries for certificate-company links, each returning an IQueryable inside a Result,
 * either unfiltered or narrowed by a predicate expression.
 */
using System.Linq.Expressions;
using TORRELIO.Space.Base.Database.Repositorio;
using TORRELIO.Space.Base.Domain.SharedKernel;

namespace TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;

public interface ICertificadoEmpresaRepository : IRepositorioBase<CertificadoEmpresaVo>
{
    Result<Exception, IQueryable<CertificadoEmpresaVo>> BuscarTodos();
    Result<Exception, IQueryable<CertificadoEmpresaVo>> BuscarTodos(Expression<Func<CertificadoEmpresaVo, bool>> predicate);
}
