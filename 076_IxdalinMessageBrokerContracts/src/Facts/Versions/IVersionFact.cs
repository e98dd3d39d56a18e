namespace Ixdalin.MessageBroker.Contracts.Facts.Versions
{
    /// <summary>
    /// Published by a service to tell which version of it is running.
    /// </summary>
    public interface IVersionFact : IFact
    {
        string Id { get; }

        string Name { get; }

        string Description { get; }

        bool IsApi { get; }

        string Version { get; }

        string ProductVersion { get; }
    }
}
