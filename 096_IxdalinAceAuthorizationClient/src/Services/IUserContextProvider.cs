/*
 * Supplies the current request's UserContext, which may be null.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.Ace.Authorization.Client.Services
{
    public interface IUserContextProvider
    {
        UserContext GetUserContext();
    }
}
