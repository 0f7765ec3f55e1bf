using System;
using System.Linq;
using TORRELIO.Space.Base.Domain.SharedKernel;

namespace TORRELIO.Space.Base.Extensions
{
    public static class ResultExtensions
    {
        /// <summary>Wraps a query as a successful result; the query itself is not run here.</summary>
        public static Result<Exception, IQueryable<T>> AsResult<T>(this IQueryable<T> query)
            => Result<Exception, IQueryable<T>>.Of(query);
    }
}
