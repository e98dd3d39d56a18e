using System;
using System.Collections;

namespace Ixdalin.Infrastructure.ArgumentGuard
{
    /// <summary>
    /// Checks of method arguments; each check throws an <see cref="ArgumentGuardException"/> naming the argument.
    /// </summary>
    public static class ArgumentGuard
    {
        /// <summary>
        /// Throws when <paramref name="value"/> is null.
        /// </summary>
        public static void VerifyNullObject(object value, string argumentName)
        {
            if (value == null)
            {
                throw new ArgumentGuardException(string.Format("Argument '{0}' must not be null.", argumentName), argumentName);
            }
        }

        /// <summary>
        /// Throws when <paramref name="value"/> is null or empty.
        /// </summary>
        public static void VerifyNullOrEmpty(string value, string argumentName)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentGuardException(string.Format("Argument '{0}' must not be null or empty.", argumentName), argumentName);
            }
        }

        /// <summary>
        /// Throws when <paramref name="value"/> is null or no <typeparamref name="T"/>.
        /// </summary>
        public static void VerifyNullAndType<T>(object value, string argumentName)
        {
            VerifyNullObject(value, argumentName);
            if (!(value is T))
            {
                throw new ArgumentGuardException(string.Format("Argument '{0}' must be of type {1}.", argumentName, typeof(T).FullName), argumentName);
            }
        }

        /// <summary>
        /// Throws when <paramref name="value"/> is null or holds no item.
        /// </summary>
        public static void VerifyNullOrEmptyEnumerable(IEnumerable value, string argumentName)
        {
            VerifyNullObject(value, argumentName);
            if (!value.GetEnumerator().MoveNext())
            {
                throw new ArgumentGuardException(string.Format("Argument '{0}' must not be empty.", argumentName), argumentName);
            }
        }

        /// <summary>
        /// Throws when <paramref name="value"/> is <see cref="Guid.Empty"/>.
        /// </summary>
        public static void VerifyEmpty(Guid value, string argumentName)
        {
            if (value == Guid.Empty)
            {
                throw new ArgumentGuardException(string.Format("Argument '{0}' must not be an empty Guid.", argumentName), argumentName);
            }
        }
    }
}
