namespace Ixdalin.MessageBroker.Contracts.Commands
{
    /// <summary>
    /// Marks a message that asks its receiver to do something and expects no response.
    /// </summary>
    public interface ICommand
    {
    }
}
