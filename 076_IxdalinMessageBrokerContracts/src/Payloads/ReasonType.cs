namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    /// <summary>
    /// The kind of reason given with a <see cref="ContextualCommand"/>.
    /// </summary>
    public enum ReasonType
    {
        None = 0,
    }
}
