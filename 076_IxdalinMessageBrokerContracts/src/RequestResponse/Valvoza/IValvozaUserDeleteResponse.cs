namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza
{
    /// <summary>
    /// Answers an <see cref="IValvozaUserDeleteRequest"/>.
    /// </summary>
    public interface IValvozaUserDeleteResponse : IOperationResponse
    {
    }
}
