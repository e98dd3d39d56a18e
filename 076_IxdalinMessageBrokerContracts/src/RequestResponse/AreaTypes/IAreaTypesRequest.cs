namespace Ixdalin.MessageBroker.Contracts.RequestResponse.AreaTypes
{
    /// <summary>
    /// Asks a domain for the area types it knows.
    /// </summary>
    public interface IAreaTypesRequest : IDomainSpecificRequest
    {
    }
}
