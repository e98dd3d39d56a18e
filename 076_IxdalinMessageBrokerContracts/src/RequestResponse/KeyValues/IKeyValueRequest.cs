namespace Ixdalin.MessageBroker.Contracts.RequestResponse.KeyValues
{
    /// <summary>
    /// Asks the access management system for stored key values.
    /// </summary>
    public interface IKeyValueRequest : IRequest
    {
    }
}
