using Ixdalin.Infrastructure.ArgumentGuard;
using System;

namespace Ixdalin.Utilities
{
    public static partial class Result
    {
        /// <summary>
        /// Runs <paramref name="fn"/>; a <typeparamref name="TException"/> it throws becomes the failure, any other
        /// exception propagates.
        /// </summary>
        public static Result<Unit, TException> FromAction<TException>(Action fn)
            where TException : Exception
        {
            ArgumentGuard.VerifyNullObject(fn, nameof(fn));
            try
            {
                fn();
            }
            catch (TException exception)
            {
                return FromFailure(exception);
            }

            return Ok<TException>();
        }

        /// <summary>
        /// Runs <paramref name="fn"/>; its value is the result, a <typeparamref name="TException"/> it throws the
        /// failure, any other exception propagates.
        /// </summary>
        public static Result<TValue, TException> FromFunc<TValue, TException>(Func<TValue> fn)
            where TException : Exception
        {
            ArgumentGuard.VerifyNullObject(fn, nameof(fn));
            TValue value;
            try
            {
                value = fn();
            }
            catch (TException exception)
            {
                return FromFailure<TValue, TException>(exception);
            }

            return FromValue<TValue, TException>(value);
        }
    }
}
