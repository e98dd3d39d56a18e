using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Ixdalin.Utilities
{
	/// <summary>
	/// Рефлексия
	/// </summary>
	public static class ReflectionUtil
	{
		/// <summary>
		/// Получение имени вызываемой функции
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="expression"></param>
		/// <returns></returns>
		/// <exception cref="InvalidOperationException"></exception>
		public static string GetPropertyName<T>(Expression<Func<T, object>> expression)
		{
			switch (expression.Body.NodeType)
			{
			case ExpressionType.Call:
				return ((MethodCallExpression) expression.Body).Method.Name;
			// A value-type member boxed to object arrives wrapped in Convert. The operand must be
			// a member access, or the cast throws InvalidCastException.
			case ExpressionType.Convert:
				return ((MemberExpression) ((UnaryExpression) expression.Body).Operand).Member.Name;
			case ExpressionType.MemberAccess:
				return ((MemberExpression) expression.Body).Member.Name;
			default:
				throw new InvalidOperationException("Unsupported NodeType: " + expression.Body.NodeType);
			}
		}

		/// <summary>
        /// Получение свойства
        /// </summary>
        /// <param name="type">Тип объекта</param>
        /// <param name="name">Имя свойства</param>
        /// <returns></returns>
		public static PropertyInfo GetPublicProperty(this Type type, string name)
		{
			// Type.GetProperty on an interface does not search inherited interfaces, so those are
			// searched recursively and the first match wins.
			PropertyInfo property = type.GetProperty(name);

			if (property == null && type.IsInterface)
			{
				foreach (Type t in type.GetInterfaces())
				{
					property = GetPublicProperty(t, name);
					if (property != null)
					{
						break;
					}
				}
			}

			return property;
		}

		/// <summary>
		/// Проверка совместимости параметров метода с заданными типами
		/// </summary>
		/// <param name="method"></param>
		/// <param name="paramTypes"></param>
		/// <returns></returns>
		public static bool TakesParameters(this MethodBase method, params Type[] paramTypes)
		{
			ParameterInfo[] parameters = method.GetParameters();
			// Counts must match exactly; optional and params parameters get no special handling.
			if (parameters.Length != paramTypes.Length)
			{
				return false;
			}
			for (var i = 0; i < parameters.Length; ++i)
			{
				// Each declared type must accept the given type, so a derived argument type
				// matches a base parameter.
				if (!parameters[i].ParameterType.IsAssignableFrom(paramTypes[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
        /// Получить совместимый конструктор
        /// </summary>
        /// <param name="type"></param>
        /// <param name="paramTypes"></param>
        /// <returns></returns>
		public static ConstructorInfo GetCompatibleConstructor(this Type type, params Type[] paramTypes)
		{
			// Returns the first public constructor that fits; when several fit, reflection order
			// decides.
			foreach (ConstructorInfo ctor in type.GetConstructors())
			{
				if (TakesParameters(ctor, paramTypes))
				{
					return ctor;
				}
			}
			return null;
		}
	}
}
