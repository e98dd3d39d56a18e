using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JetBrains.Annotations;

namespace Ixdalin.Utilities {
    /// <summary>
    /// Immutable class that describes a problem.
    /// </summary>
    public sealed class Fault : IEquatable<Fault> {
        #region Factory methods
        /// <summary>
        /// Create fault with specified id and specified message from enum value.
        /// </summary>
        /// <typeparam name="TEnum">The enum type.</typeparam>
        /// <param name="value">The value to construct fault for.</param>
        /// <param name="messageProvider">fault message provider</param>
        /// <returns>Fault instance created from enum value.</returns>
        public static Fault FromEnum<TEnum>(TEnum value, Func<TEnum, string> messageProvider = null) where TEnum : Enum {
            // The id is the enum's full type name plus the member name, for example
            // "MyApp.Errors.Timeout". For a value that is not a defined member, Enum.GetName
            // returns null. With no message provider, the message is then null and the constructor
            // throws ArgumentException.
            Type type = typeof(TEnum);
            var valueName = Enum.GetName(type, value);
            var id = type.FullName + "." + valueName;
            // A provider that returns null falls back to the member name.
            var message = messageProvider?.Invoke(value) ?? valueName;
            return Create(id, message);
        }

        /// <summary>
        /// Create fault with specified id and specified message from enum value.
        /// </summary>
        /// <typeparam name="TEnum">The enum type.</typeparam>
        /// <param name="value">The value to construct fault for.</param>
        /// <param name="faultId">fault identifier</param>
        /// <param name="messageProvider">fault message provider</param>
        /// <returns>Fault instance created from enum value.</returns>
        public static Fault FromEnum<TEnum>(TEnum value, [NotNull] string faultId, Func<TEnum, string> messageProvider = null) where TEnum : Enum {
            // The caller's id is used as given, and the enum type name is not part of it.
            Type type = typeof(TEnum);
            var valueName = Enum.GetName(type, value);
            var message = messageProvider?.Invoke(value) ?? valueName;
            return Create(faultId, message);
        }

        /// <summary>
        /// Create fault with specified id and specified message from System.Exception.
        /// </summary>
        /// <param name="exception">The exception to return fault for.</param>
        /// <returns>Fault that wraps given exception.</returns>
        [NotNull]
        public static Fault FromException([NotNull] Exception exception) {
            if (exception == null) {
                throw new ArgumentNullException(nameof(exception));
            }
            // The exception's runtime type name becomes the id, so faults from the same exception
            // type share an id.
            var faultTypeName = exception.GetType().FullName;
            var faultMessage = string.IsNullOrWhiteSpace(exception.Message) ? "Unknown error" : exception.Message;
            IEnumerable<Fault> innerFaults;
            // AggregateException is checked first because its InnerException holds only the first
            // inner exception. This branch keeps all of them.
            if (exception is AggregateException aggregateException) {
                // Select is lazy, but the constructor copies the sequence with ToArray, so the
                // recursion runs once, during construction.
                innerFaults = aggregateException.InnerExceptions.Select(FromException);
            } else if (exception.InnerException != null) {
                innerFaults = new[] { FromException(exception.InnerException) };
            } else {
                innerFaults = null;
            }
            // An exception that was never thrown has a null StackTrace, and the constructor turns
            // that into an empty string.
            return Create(faultTypeName, faultMessage, exception.StackTrace, innerFaults);
        }

        /// <summary>
        /// Create fault with specified id and specified message.
        /// </summary>
        /// <param name="id">Identifier of the error.</param>
        /// <param name="message">Additional error message.</param>
        /// <returns>New instance of fault.</returns>
        [NotNull]
        public static Fault Create([NotNull] string id, [NotNull] string message) {
            return Create(id, message, string.Empty);
        }

        /// <summary>
        /// Create fault with specified id and specified message from System.Exception.
        /// </summary>
        /// <param name="id">Identifier of the error.</param>
        /// <param name="message">Additional error message.</param>
        /// <param name="stackTrace">The stack trace of an exception.</param>
        /// <returns>Fault that wraps given exception.</returns>
        [NotNull]
        public static Fault Create([NotNull] string id, [NotNull] string message, [CanBeNull] string stackTrace) {
            return Create(id, message, stackTrace, Enumerable.Empty<Fault>());
        }

        /// <summary>
        /// Create fault with specified id, specified message and stack track and inner faults.
        /// </summary>
        /// <param name="id">Identifier of the error.</param>
        /// <param name="message">Additional error message.</param>
        /// <param name="stackTrace">The stack track.</param>
        /// <param name="innerFaults">The inner faults. Null is allowed and is equal to empty collection.</param>
        /// <returns>New instance of fault.</returns>
        [NotNull]
        public static Fault Create([NotNull] string id, [NotNull] string message, [CanBeNull] string stackTrace, [CanBeNull] [ItemNotNull] IEnumerable<Fault> innerFaults) {
            return new Fault(id, message, stackTrace, innerFaults);
        }
        #endregion

        #region Construction

        /// <summary>
        /// Normal constructor.
        /// </summary>
        /// <param name="id">Identifier of the error.</param>
        /// <param name="message">Additional error message.</param>
        /// <param name="stackTrace">The stack trace.</param>
        /// <param name="innerFaults">The inner faults.</param>
        public Fault([NotNull] string id, [NotNull] string message, [NotNull] string stackTrace, [CanBeNull][ItemNotNull] IEnumerable<Fault> innerFaults) {
            // Id and message must contain non-whitespace text. Whitespace-only values are rejected
            // like null.
            if (string.IsNullOrWhiteSpace(id)) {
                throw new ArgumentException(Properties.Resources.ErrorValueMustNotBeNullOrEmpty, nameof(id));
            }
            Id = id;
            if (string.IsNullOrWhiteSpace(message)) {
                throw new ArgumentException(Properties.Resources.ErrorValueMustNotBeNullOrEmpty, nameof(message));
            }
            Message = message;
            // Null or blank stack traces become string.Empty, so Equals, GetHashCode and ToString
            // never meet null here.
            StackTrace = string.IsNullOrWhiteSpace(stackTrace) ? string.Empty : stackTrace;
            // The caller's sequence is enumerated once and copied. Later changes to the caller's
            // collection do not change this fault.
            var innerFaultsArray = (innerFaults ?? Enumerable.Empty<Fault>()).ToArray();
            if (innerFaultsArray.Any(fault => fault == null)) {
                // ReSharper disable once NotResolvedInText
                throw new ArgumentException(Properties.Resources.ErrorSequenceItemsMustNotBeNull, "innerFaults");
            }
            InnerFaults = innerFaultsArray;
        }
        #endregion

        #region IEquatable<Fault> Members
        /// <summary>
        /// Inner faults are compared pairwise, in order, with each fault's own Equals. The same
        /// faults in a different order are not equal.
        /// </summary>
        public bool Equals(Fault other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            return Id == other.Id &&
                   Message == other.Message &&
                   StackTrace == other.StackTrace &&
                   InnerFaults.SequenceEqual(other.InnerFaults);
        }

        public override bool Equals(object obj) {
            // "as" gives null for any other type, which the typed Equals treats as not equal.
            return ReferenceEquals(this, obj) || Equals(obj as Fault);
        }

        /// <summary>
        /// The hash mixes the same fields, in the same order, as Equals, so equal faults always
        /// hash alike. Unchecked lets the multiply by 397 wrap on overflow instead of throwing.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode * 397) ^ Message.GetHashCode();
                hashCode = (hashCode * 397) ^ StackTrace.GetHashCode();
                foreach (var innerFault in InnerFaults) {
                    hashCode = (hashCode * 397) ^ innerFault.GetHashCode();
                }
                // ReSharper restore NonReadonlyMemberInGetHashCode
                return hashCode;
            }
        }

        public static bool operator ==(Fault left, Fault right) {
            // The static object.Equals gives true for two nulls and false for one null, and
            // otherwise calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(Fault left, Fault right) {
            return !Equals(left, right);
        }
        #endregion

        /// <summary>
        /// Inner faults are rendered through their own ToString and concatenated with no separator.
        /// </summary>
        public override string ToString() {
            return
                $"{Id}:{Message} StackTrace:{StackTrace} InnerFaults: [{InnerFaults.Aggregate(new StringBuilder(), (c, n) => c.Append(n))}]";
        }

        #region Properties
        public string StackTrace { get; }
        [NotNull] public string Message { get; }
        [NotNull] public string Id { get; }
        [NotNull] [ItemNotNull] public IEnumerable<Fault> InnerFaults { get; }
        #endregion
    }
}
