using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Authorization
{
    /// <summary>
    /// Answers a <see cref="IUserAuthorizationRequest"/> with the user's claims and granted divisions.
    /// </summary>
    public interface IUserAuthorizationResponse : IResponse
    {
        UserContext UserContext { get; }
    }
}
