/*
 * Holds either a failure or a success. IsFailure is set by whichever constructor runs, and the
 * other value is left at its default. Implicit conversions and the Of overloads pick the
 * constructor by argument type, so TFailure and TSuccess must differ or calls become ambiguous. A
 * default(Try) has IsFailure false and counts as a success with a default Result. Match dispatches
 * on the flag.
 */
using System;
using JallaTec.Infra.Structs;

namespace JallaTec.Infra.Structs
{
    public struct Try<TFailure, TSuccess>
    {
        public TFailure Failure { get; internal set; }
        public TSuccess Result { get; internal set; }
        public bool IsFailure { get; }
        public bool IsSuccess => !IsFailure;
        /// <summary>
        /// Built through Helpers.Some, so a failure holding null still yields None here; the same
        /// holds for a null success below.
        /// </summary>
        public Option<TFailure> OptionalFailure => IsFailure
            ? Helpers.Some(Failure)
            : Helpers.None;

        public Option<TSuccess> OptionalSuccess => IsSuccess
            ? Helpers.Some(Result)
            : Helpers.None;

        internal Try(TFailure failure)
        {
            IsFailure = true;
            Failure = failure;
            Result = default(TSuccess);
        }

        internal Try(TSuccess success)
        {
            IsFailure = false;
            Failure = default(TFailure);
            Result = success;
        }

        public TResult Match<TResult>(
            Func<TFailure, TResult> failure,
            Func<TSuccess, TResult> success)
        {
            if (!IsFailure)
            {
                return success(Result);
            }
            return failure(Failure);
        }

        /// <summary>
        /// Adapts both actions with Helpers.ToFunc, so each branch returns Result and the
        /// function-based Match does the dispatch.
        /// </summary>
        public Result Match(Action<TFailure> failure, Action<TSuccess> success)
        {
            return Match(Helpers.ToFunc(failure), Helpers.ToFunc(success));
        }

        public static implicit operator Try<TFailure, TSuccess>(TFailure failure)
        {
            return new Try<TFailure, TSuccess>(failure);
        }

        public static implicit operator Try<TFailure, TSuccess>(TSuccess success)
        {
            return new Try<TFailure, TSuccess>(success);
        }

        public static Try<TFailure, TSuccess> Of(TSuccess obj) => obj;

        public static Try<TFailure, TSuccess> Of(TFailure obj) => obj;
    }
}
