/*
 * Declares data access for certificate records beyond the base repository: a lookup by predicate,
 * an update, and deactivating other certificates sharing a Cnpj. Each returns a Result that wraps
 * any exception.
 */
using System.Linq.Expressions;
using TORRELIO.Space.Base.Database.Repositorio;
using TORRELIO.Space.Base.Domain.SharedKernel;

namespace TORRELIO.Certificado.Domain.Features.CertificadoDigital;

public interface ICertificadoRepository : IRepositorioBase<CertificadoVo>
{
    Task<Result<Exception, CertificadoVo>> BuscarAsync(Expression<Func<CertificadoVo, bool>> predicate);
    Task<Result<Exception, Unit>> AtualizarAsync(CertificadoVo entity);
    Task<Result<Exception, Unit>> DesativarOutrosCertificadosAsync(Guid idCertificadoAtivo, long cnpjBase, int cnpjOrdem, byte cnpjDV);
}
