namespace Ixdalin.Ace.Core.Authentication
{
    /// <summary>
    /// Supplies the client id and secret with which this API identifies itself to the identity server.
    /// </summary>
    public interface IApiSecretProvider
    {
        string ClientId { get; }

        string GetSecret();
    }
}
