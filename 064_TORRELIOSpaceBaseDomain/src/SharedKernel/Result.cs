using System;

namespace TORRELIO.Space.Base.Domain.SharedKernel
{
    /// <summary>
    /// Either a failure or a success value; callers test IsFailure and read Failure or Success.
    /// Both sides convert implicitly, so a method can return either value directly.
    /// </summary>
    public struct Result<TFailure, TSuccess>
    {
        public TFailure Failure { get; internal set; }
        public TSuccess Success { get; internal set; }
        public bool IsFailure { get; }
        public bool IsSuccess => !IsFailure;

        public Option<TFailure> OptionalFailure => IsFailure ? Helpers.Some(Failure) : Helpers.None;
        public Option<TSuccess> OptionalSuccess => IsSuccess ? Helpers.Some(Success) : Helpers.None;

        internal Result(TFailure failure)
        {
            IsFailure = true;
            Failure = failure;
            Success = default(TSuccess);
        }

        internal Result(TSuccess success)
        {
            IsFailure = false;
            Failure = default(TFailure);
            Success = success;
        }

        public TResult Match<TResult>(Func<TFailure, TResult> failure, Func<TSuccess, TResult> success)
            => IsFailure ? failure(Failure) : success(Success);

        public Unit Match(Action<TFailure> failure, Action<TSuccess> success)
            => Match(Helpers.ToFunc(failure), Helpers.ToFunc(success));

        /// <summary>Runs the next step only on success; a failure passes through unchanged.</summary>
        public Result<TFailure, TNext> Bind<TNext>(Func<TSuccess, Result<TFailure, TNext>> next)
            => IsFailure ? new Result<TFailure, TNext>(Failure) : next(Success);

        public Result<TFailure, TNext> Map<TNext>(Func<TSuccess, TNext> map)
            => IsFailure ? new Result<TFailure, TNext>(Failure) : new Result<TFailure, TNext>(map(Success));

        public static implicit operator Result<TFailure, TSuccess>(TFailure failure) => new Result<TFailure, TSuccess>(failure);

        public static implicit operator Result<TFailure, TSuccess>(TSuccess success) => new Result<TFailure, TSuccess>(success);

        public static Result<TFailure, TSuccess> Of(TSuccess obj) => obj;

        public static Result<TFailure, TSuccess> Of(TFailure obj) => obj;
    }
}
