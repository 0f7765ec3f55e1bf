/*
 * Data access for certificates, built on the generic base repository over CertificadoDbContext. A
 * lookup returns at most one match, the one with the latest expiry date. An update first detaches
 * any locally tracked copy with the same key. A bulk statement deactivates the other certificates
 * of a CNPJ. A listing applies a filter under a read-committed transaction. Lookup and
 * deactivation catch exceptions and return them inside Result, while update and listing let them
 * propagate.
 */
using Microsoft.EntityFrameworkCore;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Infra.Data.Contexts;
using TORRELIO.Space.Base.Database.Repositorio;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Extensions;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Infra.Data.CertificadoDigital
{
    public class CertificadoRepository : RepositorioBase<CertificadoVo, CertificadoDbContext>, ICertificadoRepository
    {
        public CertificadoRepository(CertificadoDbContext context) : base(context)
        {
        }
        public override async Task<Result<Exception, CertificadoVo>> BuscarAsync(Expression<Func<CertificadoVo, bool>> predicate)
        {
            try
            {
                // All matching rows are loaded without tracking and sorted in memory. If two
                // certificates match, expiring on different dates, the one expiring later is
                // returned. With no match, FirstOrDefault yields null.
                var result = (await _context.Set<CertificadoVo>().AsNoTracking().Where(predicate).ToListAsync()).OrderByDescending(x => x.DataExpiracao).FirstOrDefault();
                return Result<Exception, CertificadoVo>.Of(result);
            }
            catch (Exception ex)
            {
                return Result<Exception, CertificadoVo>.Of(ex);
            }
        }

        public override async Task<Result<Exception, Unit>> AtualizarAsync(CertificadoVo entity)
        {
            // The tracked copy with the same Id is cleared before Update, because EF refuses to
            // track two instances that share a key.
            DetachLocal(x => x.Id.Equals(entity.Id));
            // Update marks every property as modified, so the whole row is written, not just the
            // changed fields.
            _context.Set<CertificadoVo>().Update(entity);
            await _context.SaveChangesAsync();
            return Unit.Successful;
        }

        public async Task<Result<Exception, Unit>> DesativarOutrosCertificadosAsync(Guid idCertificadoAtivo, long cnpjBase, int cnpjOrdem, byte cnpjDV)
        {
            try
            {
                // ExecuteUpdateAsync sends one UPDATE straight to the database and bypasses the
                // change tracker, so entities already tracked keep their old Ativo value. Only
                // rows whose base, order and check digit all match are changed. If the given id
                // belongs to none of them, every certificate of that CNPJ ends up inactive.
                await _context.Set<CertificadoVo>()
                    .Where(x => x.Id != idCertificadoAtivo
                             && x.CnpjBase == cnpjBase
                             && x.CnpjOrdem == cnpjOrdem
                             && x.CnpjDV == cnpjDV)
                    .ExecuteUpdateAsync(s => s.SetProperty(x => x.Ativo, false));
                return Unit.Successful;
            }
            catch (Exception ex)
            {
                return Result<Exception, Unit>.Of(ex);
            }
        }
        public override Result<Exception, IQueryable<CertificadoVo>> BuscarTodos(Expression<Func<CertificadoVo, bool>> predicate)
        {
            using (var transaction = _context.Contexto.Database.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                // Compiling the predicate into a delegate makes Where run in memory over the
                // table's rows instead of being translated to SQL.
                var returnValue = _context.Set<CertificadoVo>().AsNoTracking().Where(predicate.Compile()).AsQueryable().AsResult();
                transaction.Commit();
                return returnValue;
            }
        }
    }
}
