/*
 * Exception type for a failed configuration request, with the standard Exception constructors
 * forwarding to the base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.AMS.Integration.Exceptions;

[ExcludeFromCodeCoverage]
public sealed class FailedToRequestConfigurationException : Exception
{
	public FailedToRequestConfigurationException()
	{
	}
	public FailedToRequestConfigurationException(string message)
		: base(message) { }
	/// <summary>
	/// Keeps the original error as InnerException so callers can inspect the underlying cause.
	/// </summary>
	public FailedToRequestConfigurationException(string message, Exception innerException)
		: base(message, innerException) { }
}
