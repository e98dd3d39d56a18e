using Ixdalin.MessageBroker.Contracts.Payloads.Valvoza;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza
{
    /// <summary>
    /// VALVOZA response to update notification
    /// </summary>
    public interface IValvozaUserUpdateResponse : IOperationResponse
    {
        /// <summary>
        /// Returns the user as processed, along with the operation result.
        /// </summary>
        ValvozaUser User { get; set; }
    }
}
