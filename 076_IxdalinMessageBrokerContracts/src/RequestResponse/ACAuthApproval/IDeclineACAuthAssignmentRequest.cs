using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.ACAuthApproval
{
    /// <summary>
    /// Decline acts on request ids, as approve does. OperatorName records who declined.
    /// </summary>
    public interface IDeclineACAuthAssignmentRequest : IRequest
    {
        /// <summary>
        /// Gets or sets ac auth request id's to decline.
        /// </summary>
        List<string> AuthorizationRequestIds { get; set; }

        /// <summary>
        /// Gets or sets name of the decliner.
        /// </summary>
        string OperatorName { get; set; }
    }
}
