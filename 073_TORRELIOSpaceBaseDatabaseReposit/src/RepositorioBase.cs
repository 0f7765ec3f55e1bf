/*
 * Implements the repository over any IDbContext, with entities constrained to IEntity so that
 * lookups and detaching can key on Id. Each write method stages changes on the entity set and then
 * calls SaveChangesAsync straight away, so every call is saved on its own. The single-entity
 * update and remove first detach any already tracked instance with the same Id through
 * DetachLocal. Reads either materialize one entity with FirstOrDefaultAsync or return an
 * IQueryable built inside a read-uncommitted transaction.
 */
using Microsoft.EntityFrameworkCore;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TORRELIO.Space.Base.Database.Repositorio
{
    public class RepositorioBase<TEntity, TContext> : IRepositorioBase<TEntity>
        where TEntity : class, IEntity
        where TContext : class, IDbContext
    {
        #region [ Variáveis ]

        /// <summary>
        /// Holds the injected context for every method. A repository instance therefore works
        /// through one change tracker for all its calls.
        /// </summary>
        public TContext _context;

        #endregion

        #region [ Construtor ]

        public RepositorioBase(TContext context)
        {
            _context = context;
        }

        #endregion

        #region [ Métodos ]

        public virtual async Task<Result<Exception, TEntity>> AdicionarAsync(TEntity entity)
        {
            // Add marks the entity as Added. Entity returns the tracked instance, which after the
            // save holds any store-generated values such as its key.
            var newEntity = _context.Set<TEntity>()
                .Add(entity)
                .Entity;

            await _context.SaveChangesAsync();

            return newEntity;
        }

        public async Task<Result<Exception, Unit>> AdicionarRangeAsync(IEnumerable<TEntity> entities)
        {
            // AddRange enumerates the sequence once. An empty sequence adds nothing, and the
            // following save then has no changes to write.
            _context.Set<TEntity>()
                .AddRange(entities);

            await _context.SaveChangesAsync();

            return Unit.Successful;
        }

        public async Task<Result<Exception, Unit>> AtualizarAsync(
            TEntity entity,
            params Expression<Func<TEntity, object>>[] updatedProperties)
        {
            var dbSet = _context.Set<TEntity>();
            var dbEntityEntry = _context.Contexto
                .Entry(entity);

            // With properties given, only those are flagged as modified, so passing two
            // expressions makes the save write exactly two columns. With none, the call defers to
            // the full Update overload.
            if (updatedProperties.Any())
            {
                foreach (var property in updatedProperties)
                {
                    dbEntityEntry
                        .Property(property)
                        .IsModified = true;
                }

                await _context.SaveChangesAsync();

                return Unit.Successful;
            }
            else
            {
                return await AtualizarAsync(entity);
            }
        }

        public virtual async Task<Result<Exception, Unit>> AtualizarAsync(TEntity entity)
        {
            DetachLocal(x => x.Id == entity.Id); // Nao pode ter dois objetos com o mesmo Id trackeado pelo Ef

            // Update attaches the passed instance and marks all its properties as modified, so the
            // save writes every column, not only the changed ones.
            _context.Set<TEntity>().Update(entity);
            await _context.SaveChangesAsync();
            
            return Unit.Successful;
        }

        public virtual async Task<Result<Exception, Unit>> AtualizarRangeAsync(IEnumerable<TEntity> entities)
        {
            // UpdateRange marks every entity in the sequence as modified before a single save
            // writes them all.
            _context.Set<TEntity>().UpdateRange(entities);
            await _context.SaveChangesAsync();

            return Unit.Successful;
        }

        public virtual async Task<Result<Exception, Unit>> RemoverAsync(TEntity entity)
        {
            DetachLocal(x => x.Id == entity.Id); // Nao pode ter dois objetos com o mesmo Id trackeado pelo Ef

            _context.Set<TEntity>().Remove(entity);
            await _context.SaveChangesAsync();

            return Unit.Successful;
        }

        public async Task<Result<Exception, Unit>> RemoverRangeAsync(IEnumerable<TEntity> entities)
        {
            _context.Set<TEntity>()
                .RemoveRange(entities);

            await _context.SaveChangesAsync();

            return Unit.Successful;
        }

        public async Task<Result<Exception, Unit>> RemoverAsync(Expression<Func<TEntity, bool>> predicate)
        {
            // RemoveRange enumerates the Where query, so matching rows are first loaded and
            // tracked, then each is deleted on save. When nothing matches, nothing is deleted.
            _context.Set<TEntity>()
                .RemoveRange(_context.Set<TEntity>().Where(predicate));

            await _context.SaveChangesAsync();

            return Unit.Successful;
        }

        public virtual async Task<Result<Exception, TEntity>> BuscarAsync(Expression<Func<TEntity, bool>> predicate)
        {
            // FirstOrDefaultAsync yields null when nothing matches, and that null is what the
            // result receives.
            return await _context.Set<TEntity>().FirstOrDefaultAsync(predicate);
        }

        public async Task<Result<Exception, TEntity>> BuscarPorIdAsync(long id)
        {
            return await _context.Set<TEntity>().FirstOrDefaultAsync(c => c.Id == id);
        }

        public async Task<Result<Exception, TEntity>> BuscarPorIdIncludeAsync(long id, params Expression<Func<TEntity, object>>[] toIncludeProperties)
        {
            // Each include is chained onto the query before the Id filter, so the navigations load
            // together with the entity.
            var dbSet = _context.Set<TEntity>().AsQueryable();

            foreach (var toIncludeProperty in toIncludeProperties)
            {
                dbSet = dbSet.Include(toIncludeProperty);
            }

            return await dbSet.FirstOrDefaultAsync(c => c.Id == id);
        }

        public virtual Result<Exception, IQueryable<TEntity>> BuscarTodos()
        {
            using (var transaction = _context.Contexto
                .Database
                .BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                // The whole set is returned as a composable query, and tracking stays on, unlike
                // the filtered overload.
                var result = _context.Set<TEntity>().AsResult();
                transaction.Commit();
                return result;
            }
        }

        public virtual Result<Exception, IQueryable<TEntity>> BuscarTodos(Expression<Func<TEntity, bool>> predicate)
        {
            using (var transaction = _context.Contexto
                .Database
                .BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                // AsNoTracking keeps the returned entities out of the change tracker.
                var result = _context.Set<TEntity>()
                    .Where(predicate)
                    .AsNoTracking()
                    .AsResult();

                transaction.Commit();
                return result;
            }
        }

        public virtual Result<Exception, IQueryable<TEntity>> BuscarTodosInclude<TProperty>(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, TProperty>>[] toIncludeProperties)
        {
            using (var transaction = _context.Contexto
                .Database
                .BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                // Includes are chained before the predicate is applied. No AsNoTracking is added,
                // so results are tracked.
                var dbSet = _context.Set<TEntity>().AsQueryable();

                foreach (var toIncludePropertie in toIncludeProperties)
                {
                    dbSet = dbSet.Include(toIncludePropertie);
                }

                var result = dbSet.Where(predicate)
                .AsResult();

                transaction.Commit();
                return result;
            }
        }

        /// <summary>
        /// Searches only entities already in memory (Local), never the database, and detaches the
        /// first match. For example, if an instance with Id 5 was loaded earlier and a new object
        /// with Id 5 reaches RemoverAsync, the loaded one is detached so Remove can attach the new
        /// one.
        /// </summary>
        public void DetachLocal(Func<TEntity, bool> predicate)
        {
            var local = _context.Set<TEntity>().Local.Where(predicate).FirstOrDefault();
            if (local != null)
            {
                _context.Contexto.Entry(local).State = EntityState.Detached;
            }
        }
        #endregion
    }
}
