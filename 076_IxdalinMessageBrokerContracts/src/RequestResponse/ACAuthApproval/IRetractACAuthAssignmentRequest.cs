using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.ACAuthApproval
{
    /// <summary>
    /// Retract takes the same request ids as approve and decline. OperatorName records who
    /// retracted.
    /// </summary>
    public interface IRetractACAuthAssignmentRequest : IRequest
    {
        /// <summary>
        /// Gets or sets ac auth request id's to retract.
        /// </summary>
        List<string> AuthorizationRequestIds { get; set; }

        /// <summary>
        /// Gets or sets name of the retracter.
        /// </summary>
        string OperatorName { get; set; }
    }
}
