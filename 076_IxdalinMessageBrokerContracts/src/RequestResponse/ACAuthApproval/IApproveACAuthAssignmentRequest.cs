using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.ACAuthApproval
{
    /// <summary>
    /// Approval acts on request ids, not on authorization ids. OperatorName records who approved.
    /// </summary>
    public interface IApproveACAuthAssignmentRequest : IRequest
    {
        /// <summary>
        /// Gets or sets ac auth request id's to approve.
        /// </summary>
        List<string> AuthorizationRequestIds { get; set; }

        /// <summary>
        /// Gets or sets name of the approver.
        /// </summary>
        string OperatorName { get; set; }
    }
}
