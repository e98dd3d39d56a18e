namespace Ixdalin.MessageBroker.Contracts.RequestResponse
{
    /// <summary>
    /// Marks a message that answers a request.
    /// </summary>
    public interface IResponse
    {
    }
}
