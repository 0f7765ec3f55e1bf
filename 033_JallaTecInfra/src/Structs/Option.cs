/*
 * Struct holding an optional value. IsSome is fixed at construction; implicit conversions from T
 * (through Option.Of, so null becomes None) and from NoneType make callers return either directly.
 * Match runs the branch that fits.
 */
using System;

namespace JallaTec.Infra.Structs
{
    public struct Option<T>
    {
        /// <summary>
        /// Default struct value, so IsSome is false and Value is default(T).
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

        public TR Match<TR>(Func<T, TR> some, Func<TR> none)
        {
            if (!IsSome)
            {
                return none();
            }
            return some(Value);
        }

        public static implicit operator Option<T>(T value)
        {
            return Helpers.Some(value);
        }

        public static implicit operator Option<T>(NoneType e)
        {
            return None;
        }
    }
}
