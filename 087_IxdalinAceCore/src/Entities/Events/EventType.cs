using System.Collections.Generic;

namespace Ixdalin.Ace.Core.Entities.Events
{
    /// <summary>
    /// An event type of a domain. Its categories and properties use the keys in
    /// <see cref="Constants.EventTypeConstants"/>.
    /// </summary>
    public class EventType
    {
        public string Id { get; set; }

        public IList<string> Categories { get; set; } = new List<string>();

        public IDictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }
}
