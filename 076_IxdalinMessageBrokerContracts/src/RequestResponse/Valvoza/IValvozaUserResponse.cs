using Ixdalin.MessageBroker.Contracts.Payloads.Valvoza;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza
{
    /// <summary>
    /// Reply carrying one ValvozaUser.
    /// </summary>
    public interface IValvozaUserResponse : IResponse
    {
        ValvozaUser User { get; set; }
    }
}
