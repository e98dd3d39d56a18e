/*
 * Factories and extension methods for Result<TValue, TFailure>, with Unit as the value type for
 * operations that return nothing. FromActionAsync and FromFuncAsync run a delegate and turn an
 * exception of the chosen type into a failure. Map, Match, On, OrElse and ThrowOnFailure methods
 * branch on whether a result is ok and read either its Value or its Failure. Overloads without a
 * failure type parameter fix it to Exception and forward to the generic form. Overloads that take
 * a delegate check it for null first, so a null delegate throws even when its branch would not
 * run.
 */
using Ixdalin.Infrastructure.ArgumentGuard;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdalin.Utilities
{
    public static partial class Result
    {
        /// <summary>
        /// Ok results of the Unit type hold a new Unit instance as their value, so callers only
        /// look at IsOk and Failure.
        /// </summary>
        public static Result<Unit, TFailure> Ok<TFailure>() => Result<Unit, TFailure>.FromValue(new Unit());

        /// <summary>
        /// Fixing the failure type to Exception makes these overloads fit code that reports errors
        /// as exceptions.
        /// </summary>
        public static Result<Unit, Exception> Ok() => Ok<Exception>();

        public static Result<Unit, TFailure> FromFailure<TFailure>(TFailure failure) => Result<Unit, TFailure>.FromFailure(failure);

        public static Result<Unit, Exception> FromAction(Action fn) => FromAction<Exception>(fn);

        public static async Task<Result<Unit, TException>> FromActionAsync<TException>(Func<Task> fn)
            where TException : Exception
        {
            // Exceptions of type TException thrown by fn become a failure result; other exceptions
            // propagate out of the returned task.
            try
            {
                // Calling fn inside the try means both a synchronous throw from fn and a fault of
                // its returned task are caught. ConfigureAwait(false) lets the rest run on any
                // thread, because nothing after the await needs the captured context.
                await fn().ConfigureAwait(false);
            }
            catch (TException ex)
            {
                // The caught exception object becomes the failure value as it is.
                return FromFailure<TException>(ex);
            }

            // Reached only when fn's task completed without an exception.
            return Ok<TException>();
        }

        /// <summary>
        /// With Exception as the failure type, every exception from fn is turned into a failure.
        /// </summary>
        public static Task<Result<Unit, Exception>> FromActionAsync(Func<Task> fn) => FromActionAsync<Exception>(fn);

        public static Result<Unit, TFailureDest> MapFailure<TFailureDest, TFailureSrc>(
            this Result<Unit, TFailureSrc> result,
            Func<TFailureSrc, TFailureDest> fn)
        {
            if (fn == null)
            {
                throw new ArgumentNullException(nameof(fn));
            }

            // fn runs only on failures. For example, a failure holding "timeout" mapped with s =>
            // new TimeoutException(s) gives a failure holding that exception. An ok result stays
            // ok with the new failure type.
            return result.IsOk ? Ok<TFailureDest>() : FromFailure(fn(result.Failure));
        }

        public static void OnFailure<TFailure>(
            this Result<Unit, TFailure> result,
            Action<TFailure> failureHandler)
        {
            if (failureHandler == null)
            {
                throw new ArgumentNullException(nameof(failureHandler));
            }

            if (!result.IsOk)
            {
                // Nothing happens for ok results.
                failureHandler(result.Failure);
            }
        }

        public static async Task OnFailureAsync<TFailure>(
            this Result<Unit, TFailure> result,
            Func<TFailure, Task> asyncFailureHandler)
        {
            if (asyncFailureHandler == null)
            {
                throw new ArgumentNullException(nameof(asyncFailureHandler));
            }

            if (!result.IsOk)
            {
                // Awaiting here makes the returned task complete only after the handler's task
                // does, and any exception from the handler surfaces through it.
                await asyncFailureHandler(result.Failure);
            }
        }

        public static void OnIsOk<TFailure>(this Result<Unit, TFailure> result, Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            if (result.IsOk)
            {
                action();
            }
        }

        public static async Task OnIsOkAsync<TFailure>(
            this Result<Unit, TFailure> result,
            Func<Task> asyncAction)
        {
            if (asyncAction == null)
            {
                throw new ArgumentNullException(nameof(asyncAction));
            }

            if (result.IsOk)
            {
                await asyncAction();
            }
        }

        public static void ThrowOnFailure<TException>(
            this Result<Unit, TException> result)
            where TException : Exception
        {
            if (!result.IsOk)
            {
                // The failure exception itself is thrown, not a wrapper.
                throw result.Failure;
            }
        }

        /// <summary>
        /// Lets non-exception failures be converted, for example an error code into an
        /// InvalidOperationException that carries it.
        /// </summary>
        public static void ThrowOnFailure<TFailure>(
            this Result<Unit, TFailure> result,
            Func<TFailure, Exception> exceptionProvider)
        {
            if (exceptionProvider == null)
            {
                throw new ArgumentNullException(nameof(exceptionProvider));
            }

            if (!result.IsOk)
            {
                throw exceptionProvider(result.Failure);
            }
        }

        public static void ThrowOnFailure<TFailure>(
            this Result<Unit, TFailure> result,
            Func<Exception> exceptionProvider)
        {
            if (exceptionProvider == null)
            {
                throw new ArgumentNullException(nameof(exceptionProvider));
            }

            if (!result.IsOk)
            {
                // The failure value is not passed to the provider.
                throw exceptionProvider();
            }
        }

        public static Result<TValue, TFailure> FromValue<TValue, TFailure>(TValue value) =>
            Result<TValue, TFailure>.FromValue(value);

        public static Result<TValue, TFailure> FromFailure<TValue, TFailure>(TFailure failure) =>
            Result<TValue, TFailure>.FromFailure(failure);

        /// <summary>
        /// Fixes the failure type to Exception, as Ok and FromAction do.
        /// </summary>
        public static Result<TValue, Exception> FromFunc<TValue>(Func<TValue> fn) => FromFunc<TValue, Exception>(fn);

        public static async Task<Result<TValue, TException>> FromFuncAsync<TValue, TException>(Func<Task<TValue>> fn)
            where TException : Exception
        {
            // As with FromActionAsync, an exception of type TException from fn is wrapped as a
            // failure.
            try
            {
                TValue value = await fn().ConfigureAwait(false);
                // Only a successful await reaches this line.
                return FromValue<TValue, TException>(value);
            }
            catch (TException ex)
            {
                return FromFailure<TValue, TException>(ex);
            }
        }

        public static Task<Result<TValue, Exception>> FromFuncAsync<TValue>(Func<Task<TValue>> fn) => FromFuncAsync<TValue, Exception>(fn);

        public static Result<TValue, TFailureDest> MapFailure<TValue, TFailureDest, TFailureSrc>(
            this Result<TValue, TFailureSrc> result,
            Func<TFailureSrc, TFailureDest> fn)
        {
            if (fn == null)
            {
                throw new ArgumentNullException(nameof(fn));
            }

            // On success the value passes through unchanged, and only the failure type changes.
            return result.IsOk ? FromValue<TValue, TFailureDest>(result.Value) : FromFailure<TValue, TFailureDest>(fn(result.Failure));
        }

        /// <summary>
        /// Forwards to ResultLinqExtensions.Select, which does the null check and skips the
        /// selector on failure.
        /// </summary>
        public static Result<TValueDest, TFailure> MapValue<TValueDest, TFailure, TValueSrc>(
            this Result<TValueSrc, TFailure> result, Func<TValueSrc, TValueDest> fn)
        => result.Select(fn);

        public static async Task<Result<TValueDest, TFailure>> MapAsync<TValueDest, TFailure, TValueSrc>(
            this Result<TValueSrc, TFailure> result, Func<TValueSrc, Task<Result<TValueDest, TFailure>>> fn)
        {
            if (fn == null)
            {
                throw new ArgumentNullException(nameof(fn));
            }

            // The bool conversion of result picks the branch. On failure fn is not called, and the
            // failure is returned through its conversion to the destination result type.
            return (bool)result
                ? await fn(result.Value)
                : result.Failure;
        }

        public static async Task<Result<Unit, TFailure>> MapAsync<TFailure, TValueSrc>(
            this Result<TValueSrc, TFailure> result, Func<TValueSrc, Task<Result<Unit, TFailure>>> fn)
        {
            if (fn == null)
            {
                throw new ArgumentNullException(nameof(fn));
            }

            // Unlike the overload above, the failure is wrapped explicitly with FromFailure into a
            // Unit result.
            return (bool)result
                ? await fn(result.Value)
                : FromFailure<TFailure>(result.Failure);
        }

        /// <summary>
        /// Exactly one selector runs. For example, Match(v =&gt; v.ToString(), f =&gt; "error")
        /// gives the value's text for an ok result and "error" otherwise.
        /// </summary>
        public static TValueDest Match<TValueDest, TFailure, TValueSrc>(
            this Result<TValueSrc, TFailure> result,
            Func<TValueSrc, TValueDest> valueSelector,
            Func<TFailure, TValueDest> failureSelector)
        {
            if (valueSelector == null)
            {
                throw new ArgumentNullException(nameof(valueSelector));
            }

            if (failureSelector == null)
            {
                throw new ArgumentNullException(nameof(failureSelector));
            }

            // Testing the negated result puts the failure branch first; the outcome matches a
            // check on IsOk.
            return !result
                ? failureSelector(result.Failure)
                : valueSelector(result.Value);
        }

        /// <summary>
        /// For Unit results the value selector takes no argument, since Unit carries no data.
        /// </summary>
        public static TValueDest Match<TValueDest, TFailure>(
            this Result<Unit, TFailure> result,
            Func<TValueDest> valueSelector,
            Func<TFailure, TValueDest> failureSelector)
        {
            if (valueSelector == null)
            {
                throw new ArgumentNullException(nameof(valueSelector));
            }

            if (failureSelector == null)
            {
                throw new ArgumentNullException(nameof(failureSelector));
            }

            return !result
                ? failureSelector(result.Failure)
                : valueSelector();
        }

        public static void OnFailure<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Action<TFailure> failureHandler)
        {
            if (failureHandler == null)
            {
                throw new ArgumentNullException(nameof(failureHandler));
            }

            if (!result.IsOk)
            {
                failureHandler(result.Failure);
            }
        }

        public static async Task OnFailureAsync<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Func<TFailure, Task> asyncFailureHandler)
        {
            if (asyncFailureHandler == null)
            {
                throw new ArgumentNullException(nameof(asyncFailureHandler));
            }

            if (!result.IsOk)
            {
                await asyncFailureHandler(result.Failure);
            }
        }

        public static void OnIsOk<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Action<TValue> valueHandler)
        {
            if (valueHandler == null)
            {
                throw new ArgumentNullException(nameof(valueHandler));
            }

            if (result.IsOk)
            {
                valueHandler(result.Value);
            }
        }

        public static async Task OnIsOkAsync<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Func<TValue, Task> asyncValueHandler)
        {
            if (asyncValueHandler == null)
            {
                throw new ArgumentNullException(nameof(asyncValueHandler));
            }

            if (result.IsOk)
            {
                await asyncValueHandler(result.Value);
            }
        }

        /// <summary>
        /// default(TValue) is null for reference types and 0 for int, so a failed Result&lt;int,
        /// string&gt; gives 0.
        /// </summary>
        public static TValue OrElseDefault<TValue, TFailure>(
            this Result<TValue, TFailure> result) => result.OrElse(default(TValue));

        /// <summary>
        /// The fallback is evaluated by the caller even when the result is ok. The Func overload
        /// below runs its provider only on failure, which suits costly fallbacks.
        /// </summary>
        public static TValue OrElse<TValue, TFailure>(
            this Result<TValue, TFailure> result, TValue value) =>
            result.IsOk ? result.Value : value;

        public static TValue OrElse<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Func<TValue> valueProvider)
        {
            if (valueProvider == null)
            {
                throw new ArgumentNullException(nameof(valueProvider));
            }

            return result.IsOk
                ? result.Value
                : valueProvider();
        }

        /// <summary>
        /// The Exception constraint lets the failure itself be thrown.
        /// </summary>
        public static TValue OrElseThrow<TValue, TException>(
            this Result<TValue, TException> result)
            where TException : Exception
        {
            if (!result.IsOk)
            {
                throw result.Failure;
            }

            return result.Value;
        }

        public static TValue OrElseThrow<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Func<TFailure, Exception> exceptionProvider)
        {
            if (exceptionProvider == null)
            {
                throw new ArgumentNullException(nameof(exceptionProvider));
            }

            if (!result.IsOk)
            {
                throw exceptionProvider(result.Failure);
            }

            return result.Value;
        }

        public static TValue OrElseThrow<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Func<Exception> exceptionProvider)
        {
            if (exceptionProvider == null)
            {
                throw new ArgumentNullException(nameof(exceptionProvider));
            }

            if (!result.IsOk)
            {
                throw exceptionProvider();
            }

            return result.Value;
        }

        /// <summary>
        /// These overloads reuse OrElseThrow and drop the value, keeping the same null checks, so a
        /// null provider throws even for an ok result.
        /// </summary>
        public static void ThrowOnFailure<TValue, TException>(
            this Result<TValue, TException> result)
            where TException : Exception
        {
            result.OrElseThrow();
        }

        public static void ThrowOnFailure<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Func<TFailure, Exception> exceptionProvider)
        {
            result.OrElseThrow(exceptionProvider);
        }

        public static void ThrowOnFailure<TValue, TFailure>(
            this Result<TValue, TFailure> result,
            Func<Exception> exceptionProvider)
        {
            result.OrElseThrow(exceptionProvider);
        }
    }
}
