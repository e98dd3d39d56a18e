/*
 * Serializable exception type named for input distribution errors, with message,
 * message-plus-inner and parameterless constructors.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

[Serializable]
public class InputDistributionException : Exception
{
	public InputDistributionException(string message)
		: base(message)
	{
	}

	public InputDistributionException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	public InputDistributionException()
	{
	}
}
