namespace Ixdalin.MessageBroker.Contracts.Payloads.TransactorGateway
{
    /// <summary>
    /// Lis of supported DB transactions with Iris broker.
    /// </summary>
    public enum DBAction
    {
        /// <summary>
        /// Insert transactions
        /// </summary>
        Insert = 1,

        /// <summary>
        /// Update transactions
        /// </summary>
        Update = 2,

        /// <summary>
        /// Delete transaction
        /// </summary>
        Delete = 3
    }
}
