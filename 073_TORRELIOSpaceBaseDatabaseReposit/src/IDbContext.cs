/*
 * Declares the minimal context surface the repository relies on: typed entity sets, a
 * parameterless save, and the raw context for Entry and Database access.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;

#nullable enable

namespace TORRELIO.Space.Base.Database.Repositorio
{
    public interface IDbContext
    {
        Microsoft.EntityFrameworkCore.DbContext Contexto { get; }

        Task<int> SaveChangesAsync();
        Microsoft.EntityFrameworkCore.DbSet<TEntity> Set<TEntity>() where TEntity : class;
    }
}
