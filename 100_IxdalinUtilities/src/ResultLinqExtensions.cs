/*
 * Query-operator extensions that let Result values compose, also in LINQ query syntax. Bind chains
 * a step that returns a result, Select maps the value, and SelectMany joins two steps with a
 * projection. Each one passes a failure through without calling any later selector.
 */
using System;

namespace Ixdalin.Utilities
{
    public static class ResultLinqExtensions
    {
        public static Result<TValueDest, TFailure> Bind<TFailure, TValueSource, TValueDest>(
            this Result<TValueSource, TFailure> result,
            Func<TValueSource, Result<TValueDest, TFailure>> selector)
        {
            if (selector == null)
            {
                throw new ArgumentNullException(nameof(selector));
            }
            // result.Failure converts to the destination result type, so a failure carries over
            // even when the value type changes.
            return result.IsOk ? selector(result.Value) : result.Failure;
        }

        public static Result<TValueDest, TFailure> Select<TFailure, TValueSource, TValueDest>(
            this Result<TValueSource, TFailure> result,
            Func<TValueSource, TValueDest> selector)
        {
            if (selector == null)
            {
                throw new ArgumentNullException(nameof(selector));
            }

            return result.Bind(x => Result.FromValue<TValueDest, TFailure>(selector(x)));
        }

        /// <summary>
        /// This shape lets the compiler turn from a in r1 from b in f(a) select g(a, b) into one
        /// call. The projector receives both the outer and the intermediate value.
        /// </summary>
        public static Result<TValueDest, TFailure> SelectMany<
            TFailure,
            TValueSource,
            TValueIntermediate,
            TValueDest>(
            this Result<TValueSource, TFailure> result,
            Func<TValueSource, Result<TValueIntermediate, TFailure>> selector,
            Func<TValueSource, TValueIntermediate, TValueDest> projector) =>
            selector == null
                ? throw new ArgumentNullException(nameof(selector))
                : projector == null
                    ? throw new ArgumentNullException(nameof(projector))
                    : result.Bind(value =>
                        selector(value).Select(intermediate => projector(value, intermediate)));
    }
}
