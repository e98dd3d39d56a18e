namespace Ixdalin.VALVOZA.Providers;

using Ixdalin.MessageBroker.Contracts.Payloads;

/// <summary>
/// Interface for user information.
/// </summary>
public interface IUserContextProvider
{
    /// <summary>
    /// Gets the UserContext.
    /// </summary>
    /// <returns>The UserContext.</returns>
    UserContext GetUserContext();
}
