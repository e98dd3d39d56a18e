/*
 * Exception derived from FoundationException; the message-only constructor passes a null inner
 * exception.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

[Serializable]
public class LocalizedException : FoundationException
{
	public LocalizedException(string message, Exception inner)
		: base(message, inner)
	{
	}

	public LocalizedException(string message)
		: this(message, null)
	{
	}
}
