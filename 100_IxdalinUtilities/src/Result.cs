using JetBrains.Annotations;

using System;
using System.Collections.Generic;

namespace Ixdalin.Utilities {
    /// <summary>
    /// The `Result` struct holds the outcome of an operation: either a value or a failure.
    /// </summary>
    [PublicAPI]
    public readonly struct Result<TValue, TFailure> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Result{TValue,TFailure}"/> struct.
        /// </summary>
        /// <param name="isOk">if set to <c>true</c> [is ok].</param>
        /// <param name="value">The value.</param>
        /// <param name="failure">The failure.</param>
        /// <exception cref="System.ArgumentException">If result is OK no failure must be provided;failure</exception>
        /// <exception cref="System.ArgumentException">If result is not OK no value must be provided;value</exception>
        private Result(bool isOk, TValue value, TFailure failure) {
            // Invariant: an OK result carries a default failure, and a failed result carries a
            // default value. A failure that is itself default is allowed, which gives a non-OK
            // result with no failure object.
            if (isOk) {
                if (!EqualityComparer<TFailure>.Default.Equals(failure, default)) {
                    throw new ArgumentException("If result is OK no failure must be provided", nameof(failure));
                }
            } else {
                if (!EqualityComparer<TValue>.Default.Equals(value, default)) {
                    throw new ArgumentException("If result is not OK no value must be provided", nameof(value));
                }
            }

            this.IsOk = isOk;
            this.Value = value;
            this.Failure = failure;
        }

        /// <summary>
        /// Besides these, default(Result) also exists. It has IsOk false and both fields default.
        /// </summary>
        internal static Result<TValue, TFailure> FromValue(TValue value) => new Result<TValue, TFailure>(true, value, default);
        internal static Result<TValue, TFailure> FromFailure(TFailure failure) => new Result<TValue, TFailure>(false, default, failure);

        /// <summary>
        /// Failure instance (only set if no value is given, check <see cref="IsOk"/> to see if `Value` or `Failure` is used!
        /// </summary>
        /// <value>The failure.</value>
        [CanBeNull]
        public TFailure Failure { get; }

        /// <summary>
        /// True if operation was OK, false otherwise (if `null` or `Failure` could contain value)
        /// </summary>
        /// <value><c>true</c> if this instance is ok; otherwise, <c>false</c>.</value>
        public bool IsOk { get; }
        
        /// <summary>
        /// Actual value (only set if operation was OK)
        /// </summary>
        /// <value>The value.</value>
        [CanBeNull]
        public TValue Value { get; }

        /// <summary>
        /// Performs an implicit conversion from <see cref="Result{TValue,TFailure}"/> to <see cref="System.Boolean"/>.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>The result of the conversion.</returns>
        public static implicit operator bool(Result<TValue, TFailure> result) => result.IsOk;

        /// <summary>
        /// The value is dropped, and only success or the failure carries over.
        /// </summary>
        public static explicit operator Result<Unit, TFailure>(Result<TValue, TFailure> result) {
            return result.IsOk ? Result.Ok<TFailure>() : Result.FromFailure<TFailure>(result.Failure);
        }

        /// <summary>
        /// When TValue and TFailure are the same type, a conversion from that type is ambiguous
        /// where it is used.
        /// </summary>
        public static implicit operator Result<TValue, TFailure>(TValue value) => Result.FromValue<TValue, TFailure>(value);
        public static implicit operator Result<TValue, TFailure>(TFailure failure) => Result.FromFailure<TValue, TFailure>(failure);

        /// <summary>
        /// Both fields are returned whatever IsOk is, so check IsOk to know which one is
        /// meaningful.
        /// </summary>
        public void Deconstruct(out TValue value, out TFailure failure) {
            value = this.Value;
            failure = this.Failure;
        }

        /// <summary>
        /// For example, "Ok{5}" or "Failure{...}". A null failure prints as "Failure{}".
        /// </summary>
        public override string ToString() => this.IsOk ? $"Ok{{{this.Value}}}" : $"Failure{{{this.Failure}}}";
    }
}
