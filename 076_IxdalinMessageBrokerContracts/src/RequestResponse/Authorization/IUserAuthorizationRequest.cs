namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Authorization
{
    /// <summary>
    /// Asks the authorization service for the claims and divisions of the user behind an access token.
    /// </summary>
    public interface IUserAuthorizationRequest : IRequest
    {
        string AccessToken { get; }

        string WorkstationName { get; }

        string AppItemId { get; }
    }
}
