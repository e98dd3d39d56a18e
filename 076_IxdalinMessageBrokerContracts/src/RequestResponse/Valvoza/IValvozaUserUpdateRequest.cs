using Ixdalin.MessageBroker.Contracts.Payloads.Valvoza;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza
{
    /// <summary>
    /// Create and update VALVOZA user
    /// </summary>
    public interface IValvozaUserUpdateRequest : IRequest
    {
        /// <summary>
        /// The full user record sent for create or update.
        /// </summary>
        ValvozaUser User { get; set; }
    }
}
