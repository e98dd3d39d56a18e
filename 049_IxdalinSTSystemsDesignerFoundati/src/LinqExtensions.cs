/*
 * Two enumerable helpers: ForEach runs an action on each item in order, and AddToTail lazily
 * yields the sequence followed by one extra value.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public static class LinqExtensions
{
	public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
	{
		if (enumerable == null)
		{
			throw new ArgumentNullException("enumerable");
		}

		if (action == null)
		{
			throw new ArgumentNullException("action");
		}

		foreach (var item in enumerable)
		{
			action(item);
		}
	}

	/// <summary>
	/// Because this is an iterator, the null check runs when enumeration starts, not when the
	/// method is called.
	/// </summary>
	public static IEnumerable<T> AddToTail<T>(this IEnumerable<T> enumerable, T value)
	{
		if (enumerable == null)
		{
			throw new ArgumentNullException("enumerable");
		}

		foreach (var i in enumerable)
		{
			yield return i;
		}

		yield return value;
	}
}
