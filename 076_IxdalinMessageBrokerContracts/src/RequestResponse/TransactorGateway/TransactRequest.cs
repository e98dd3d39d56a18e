/*
 * Bond schema carrying a list of transactor actions, declared to Bond as a concrete List.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.TransactorGateway
{
    using System.Collections.Generic;

    using Bond;

    using Ixdalin.MessageBroker.Contracts.Payloads.TransactorGateway;

    [Schema]
    public sealed class TransactRequest
    {
        [Id(0)]
        [Type(typeof(List<TransactorAction>))]
        public IList<TransactorAction> Actions { get; set; }
    }
}
