using System;
using System.Linq.Expressions;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Static class to check arguments
    /// </summary>
    public static class ArgumentChecker
    {
        /// <summary>
        /// Asserts if the property is null
        /// </summary>
        /// <typeparam name="T">Generic Member type</typeparam>
        /// <param name="memberExpression">Member Expression</param>
        /// <exception cref="ArgumentException">Throws argument exception if argument is null</exception>
        public static void ThrowIfNull<T>([ValidatedNotNull] Expression<Func<T>> memberExpression)
        {
            // A null expression gives ArgumentException, not ArgumentNullException, since no
            // member name can be read from it.
            if (memberExpression == null)
            {
                throw new ArgumentException("ArgumentChecker Expression is null");
            }

            // Get the name of the member the expression refers to
            string memberName = ((MemberExpression)memberExpression.Body).Member.Name;

            // Use the compiled function to retrieve the value of the expression body
            if (memberExpression.Compile()() == null)
            {
                // The body must be a member access such as () => foo; any other body makes the
                // cast above throw InvalidCastException before this check.
                throw new ArgumentNullException(memberName);
            }
        }

        /// <summary>
        /// Throw if input object is null or not
        /// </summary>
        /// <param name="obj">Object to be validated</param>
        public static void ThrowIfNullFast([ValidatedNotNull]this object obj)
        {
            // Skips expression compilation, but the exception always names "obj" rather than the
            // caller's parameter.
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
        }

        // Create dummy class
        private class ValidatedNotNullAttribute : Attribute
        {
        }
    }
}
