using System;

namespace Ixdalin.Utilities.Reflection
{
	/// <summary>
	/// This attribute is to be used with properties that should NOT be exposed in reflection.
	/// This is used and meant to be used with PropertyGrid in UI reflection
	/// </summary>
	public class ReflectionIgnore : System.Attribute
	{
		private bool m_Ignore;

		public ReflectionIgnore(bool ignore)
		{
			m_Ignore = ignore;
		}

		public bool Ignore
		{
			get
			{
				return m_Ignore;
			}
		}
	}
}
