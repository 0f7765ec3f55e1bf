/*
 * Wraps a value that may be absent. Option.Of and the implicit conversions build it, and Match
 * picks the some or none branch from IsSome.
 */
using System;

namespace TORRELIO.Space.Base.Domain.SharedKernel
{
    public static class Option
    {
        public static Option<T> Of<T>(T value) => new Option<T>(value, value != null);
    }

    /// <summary>A value that may be absent; a null value is None.</summary>
    public struct Option<T>
    {
        /// <summary>
        /// Never assigned, so it holds the default struct: IsSome false and Value default(T).
        /// </summary>
        public static readonly Option<T> None;

        public T Value { get; internal set; }
        public bool IsSome { get; }
        public bool IsNone => !IsSome;

        internal Option(T value, bool isSome)
        {
            Value = value;
            IsSome = isSome;
        }

        public TR Match<TR>(Func<T, TR> some, Func<TR> none) => IsSome ? some(Value) : none();

        public static implicit operator Option<T>(T value) => Helpers.Some(value);

        public static implicit operator Option<T>(NoneType e) => None;
    }
}
