using System;
using System.Linq.Expressions;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
	/// <summary>
	///     Checks the passed arguments. Used for parameter validation.
	/// </summary>
	public static class ArgumentChecker
	{
		/// <summary>
		/// Code analysis recognises this attribute by its name, and it tells analysers the argument
		/// is non-null after the call.
		/// </summary>
		private class ValidatedNotNullAttribute : Attribute
		{
		}

		/// <summary>
		///     Throws if the given member is null. The null check is done using member expressions, e.g.
		///     ArgumentChecker.ThrowIfNull(() => SomeParameter) to perform the check.
		/// </summary>
		/// <typeparam name="T">The type of the object to check.</typeparam>
		/// <param name="memberExpression">The expression referencing the member.</param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public static void ThrowIfNull<T>([ValidatedNotNull] Expression<Func<T>> memberExpression)
		{
			// A missing expression is a caller bug, so it throws ArgumentException instead of
			// ArgumentNullException.
			if (memberExpression == null)
			{
				throw new ArgumentException("ArgumentChecker Expression is null");
			}

			// The cast throws InvalidCastException unless the body is a plain member access such
			// as () => field.
			var memberExpr = (MemberExpression)memberExpression.Body;
			string name = memberExpr.Member.Name;

			// ReSharper disable AccessToModifiedClosure
			var func = memberExpression.Compile();
			T value = func();
			// ReSharper restore AccessToModifiedClosure

			if (value == null)
			{
				// The reported name is the accessed member's name.
				throw new ArgumentNullException(name);
			}
		}

        /// <summary>
        /// Throws if the given object is null. Unlike method ThrowIfNull(), this method provides no protection for null references
        /// accessed within the method. Only use this method when you have full control over the object being tested (i.e. when 
        /// the object never returns from another class/method/field).
        /// </summary>
        /// <param name="obj">The object.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "obj")]
        public static void ThrowIfNullFast([ValidatedNotNull] object obj)
        {
            if (obj == null)
            {
                // The parameter name is fixed, so the exception does not identify the caller's
                // argument.
                throw new ArgumentNullException("obj");
            }
        }
	}
}
