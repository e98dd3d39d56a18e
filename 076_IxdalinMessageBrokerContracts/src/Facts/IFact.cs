namespace Ixdalin.MessageBroker.Contracts.Facts
{
    /// <summary>
    /// Marks a message that is published to tell subscribers that something has happened.
    /// </summary>
    public interface IFact
    {
    }
}
