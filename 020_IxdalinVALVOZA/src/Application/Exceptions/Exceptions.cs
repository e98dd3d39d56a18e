/*
 * Defines two sealed exception types that the query handlers wrap in failure results instead of
 * throwing. One is used when the identity-provider authority setting is blank, the other when the
 * current-user provider is not the concrete CurrentUserProvider.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Application.Exceptions;

[ExcludeFromCodeCoverage]
public sealed class AuthorityConfigurationMissingException : Exception
{
    public AuthorityConfigurationMissingException()
    {
    }

    public AuthorityConfigurationMissingException(string message)
        : base(message)
    {
    }

    public AuthorityConfigurationMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

/// <summary>
/// GetCurrentUserQueryHandler creates this type with its parameterless constructor, so it carries
/// no message.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class UserContextMissingException : Exception
{
    public UserContextMissingException()
    {
    }

    public UserContextMissingException(string message)
       : base(message)
    {
    }

    public UserContextMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
