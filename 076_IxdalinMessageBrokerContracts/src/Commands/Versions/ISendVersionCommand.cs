namespace Ixdalin.MessageBroker.Contracts.Commands.Versions
{
    /// <summary>
    /// Asks every service to publish its version as an IVersionFact.
    /// </summary>
    public interface ISendVersionCommand : ICommand
    {
    }
}
