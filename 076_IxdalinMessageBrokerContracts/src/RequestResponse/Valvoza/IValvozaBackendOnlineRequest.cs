namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza
{
    /// <summary>
    /// Asks the VALVOZA backend whether it is online; answered with IValvozaBackendOnlineResponse.
    /// </summary>
    public interface IValvozaBackendOnlineRequest : IRequest
    {
    }
}
