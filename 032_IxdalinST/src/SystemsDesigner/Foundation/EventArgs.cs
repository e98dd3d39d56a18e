/*
 * Generic event arguments that carry one publicly read-only value of type T.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
	public class EventArgs<T> : EventArgs
	{
		public EventArgs(T value)
		{
			Value = value;
		}

		public T Value { get; private set; }
	}
}
