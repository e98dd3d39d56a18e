/*
 * Bond schema returning an error code and error text plus a list of per-action results.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.TransactorGateway
{
    using System.Collections.Generic;

    using Bond;

    using Ixdalin.MessageBroker.Contracts.Payloads.TransactorGateway;

    [Schema]
    public sealed class TransactResponse
    {
        [Id(0)]
        public int ErrorCode { get; set; }

        [Id(1)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Declared as a concrete List for Bond, like the actions in TransactRequest.
        /// </summary>
        [Id(2)]
        [Type(typeof(List<TransactorActionResult>))]
        public IList<TransactorActionResult> ActionResults { get; set; }
    }
}
