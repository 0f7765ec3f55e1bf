/*
 * Combines two predicate expressions into one lambda joined by a short-circuit OR.
 */
using System.Linq.Expressions;

namespace TORRELIO.Certificado.Domain.Extensions;

public static class PredicateBuilder
{
    public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
    {
        var param = left.Parameters[0];
        // The right predicate is invoked with the left one's parameter, so both sides test the
        // same argument.
        return Expression.Lambda<Func<T, bool>>(Expression.OrElse(left.Body, Expression.Invoke(right, param)), param);
    }
}
