using System;

namespace Ixdalin.Utilities
{
	/// <summary>
	/// Ошибка загрузки
	/// </summary>
	[Serializable]
	public class ObjectCreatorException : Exception
	{
		/// <summary>
		/// .ctor
		/// </summary>
		public ObjectCreatorException()
		{
		}
		/// <summary>
		/// .ctor
		/// </summary>
		public ObjectCreatorException(string message) : base(message)
		{
		}
		/// <summary>
		/// .ctor
		/// </summary>
		public ObjectCreatorException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
