/*
 * Adapts an EF Core DbContext to IDbContext. Contexto returns the context itself, and the hiding
 * Set and SaveChangesAsync members only forward to the base ones.
 */
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;

namespace TORRELIO.Space.Base.Database.Repositorio
{
    /// <summary>
    /// T only selects the typed options type that the constructor accepts.
    /// </summary>
    public class DbContextBase<T> : DbContext, IDbContext where T : DbContext
    {
        public DbContextBase(DbContextOptions<T> options) : base(options)
        {
        }

        public DbContext Contexto => this;

        public new DbSet<TEntity> Set<TEntity>() where TEntity : class
        {
            return base.Set<TEntity>();
        }

        public new async Task<int> SaveChangesAsync()
        {
            return await base.SaveChangesAsync();
        }
    }
}
