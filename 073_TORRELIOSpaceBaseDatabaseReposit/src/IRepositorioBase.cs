/*
 * Declares a generic repository contract where each operation reports its outcome as a Result
 * pairing an Exception with a value. Writes carry Unit when there is nothing to return. Lookups
 * take either a long id or a predicate. The BuscarTodos variants hand back an IQueryable that
 * callers can keep composing.
 */
using TORRELIO.Space.Base.Domain.SharedKernel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TORRELIO.Space.Base.Database.Repositorio
{
    public interface IRepositorioBase<TEntity>
         where TEntity : class
    {
        public Task<Result<Exception, TEntity>> AdicionarAsync(TEntity entity);

        Task<Result<Exception, Unit>> AdicionarRangeAsync(IEnumerable<TEntity> entities);

        Task<Result<Exception, Unit>> AtualizarAsync(TEntity entity);
        
        /// <summary>
        /// In RepositorioBase, an empty updatedProperties array falls back to the full-entity
        /// update overload.
        /// </summary>
        Task<Result<Exception, Unit>> AtualizarAsync(TEntity entity, params Expression<Func<TEntity, object>>[] updatedProperties);

        Task<Result<Exception, Unit>> AtualizarRangeAsync(IEnumerable<TEntity> entities);

        Task<Result<Exception, Unit>> RemoverAsync(TEntity entity);

        Task<Result<Exception, Unit>> RemoverRangeAsync(IEnumerable<TEntity> entities);

        Task<Result<Exception, Unit>> RemoverAsync(Expression<Func<TEntity, bool>> predicate);

        Task<Result<Exception, TEntity>> BuscarAsync(Expression<Func<TEntity, bool>> predicate);

        Task<Result<Exception, TEntity>> BuscarPorIdAsync(long id);

        Task<Result<Exception, TEntity>> BuscarPorIdIncludeAsync(long id, params Expression<Func<TEntity, object>>[] toIncludeProperties);

        Result<Exception, IQueryable<TEntity>> BuscarTodos();

        Result<Exception, IQueryable<TEntity>> BuscarTodos(Expression<Func<TEntity, bool>> predicate);

        /// <summary>
        /// TProperty is shared by all include expressions, so every navigation passed in one call
        /// must have the same type.
        /// </summary>
        Result<Exception, IQueryable<TEntity>> BuscarTodosInclude<TProperty>(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, TProperty>>[] toIncludeProperties);        
    }
}
