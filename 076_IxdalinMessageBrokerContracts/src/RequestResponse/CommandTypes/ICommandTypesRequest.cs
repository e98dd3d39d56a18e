namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CommandTypes
{
    /// <summary>
    /// Asks a domain for the command types it knows.
    /// </summary>
    public interface ICommandTypesRequest : IDomainSpecificRequest
    {
    }
}
