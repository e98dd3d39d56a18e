namespace Ixdalin.Ace.Core.Authentication
{
    /// <summary>
    /// Supplies the client id and secret with which this service calls other APIs as a client.
    /// </summary>
    public interface IClientSecretProvider
    {
        string GetClientId();

        string GetSecret();
    }
}
