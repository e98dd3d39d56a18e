/*
 * Mutable division record with an id, a name, a description and an optional colour stored as an
 * int.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    /// <summary>
    /// Describes a division.
    /// </summary>
    public class Division
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int? Color { get; set; }

    }
}
