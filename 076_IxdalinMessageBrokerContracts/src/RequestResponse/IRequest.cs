namespace Ixdalin.MessageBroker.Contracts.RequestResponse
{
    /// <summary>
    /// Marks a message that is sent as a request and expects a response.
    /// </summary>
    public interface IRequest
    {
    }
}
