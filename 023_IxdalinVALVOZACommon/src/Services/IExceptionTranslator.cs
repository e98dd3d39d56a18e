using System;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// Defines methods for translating exceptions into user-friendly messages.
/// </summary>
public interface IExceptionTranslator
{
    /// <summary>
    /// Get the resource key to render the exception
    /// </summary>
    /// <param name="exception">Input exception</param>
    string GetTranslationResourceKey(Exception exception);
    
    /// <summary>
    /// Produces the user-facing message for an exception, as opposed to only its resource key.
    /// </summary>
    string Translate(Exception exception);
}
