/*
 * Shared helpers for Option, Try and Result. They provide a None marker, a Some factory, the unit
 * Result value, and adapters that turn actions into Result-returning functions.
 */
using System;
using JallaTec.Infra.Structs;

namespace JallaTec.Infra.Structs
{
    public static class Helpers
    {
        /// <summary>
        /// Holds the default NoneType; Option&lt;T&gt;'s implicit conversion turns it into
        /// Option&lt;T&gt;.None.
        /// </summary>
        public static readonly NoneType None;
        private static readonly Result unit;
                
        public static Option<T> Some<T>(T value)
        {
            return Option.Of(value);
        }

        public static Result Unit()
        {
            return unit;
        }

        /// <summary>
        /// Runs the action and returns Unit, so action-based callers can reuse function-based
        /// Match.
        /// </summary>
        public static Func<T,Result> ToFunc<T>(Action<T> action)
        {
            return new Func<T, Result>(o =>
            {
                action(o);
                return Unit();
            });
        }

        public static Func<Result> ToFunc(Action action)
        {
            return new Func<Result>(() =>
            {
                action();
                return Unit();
            });
        }
    }
}
