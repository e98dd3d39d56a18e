/*
 * Holds one event's type, time, user, group, the devices it concerns and free-form string
 * properties.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Vms.Client.OpClient.DurableEventQueue
{
    public class EventData
    {
        private readonly List<Guid> devices = new List<Guid>();

        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public string EventTypeName { get; set; }

        public DateTime EventTime { get; set; }

        public string UserName { get; set; }

        public Guid GroupId { get; set; }

        public IList<Guid> Devices
        {
            // Returns a new fixed-size array on each read, so changes to it never reach the stored
            // list; use AddDevice to add.
            get { return devices.ToArray(); }
        }

        public IEnumerable<KeyValuePair<string, string>> Properties
        {
            get { return properties; }
        }

        public void AddDevice(Guid id)
        {
            // A device id already present is ignored, which keeps the list free of duplicates.
            if (devices.FindIndex(item => item.Equals(id)) < 0) devices.Add(id);
        }

        public string this[string property]
        {
            // Reading a property that was never set throws KeyNotFoundException; TryGetValue
            // avoids that.
            get { return properties[property]; }
            set { properties[property] = value; }
        }

        public bool TryGetValue(string property, out string value)
        {
            return properties.TryGetValue(property, out value);
        }
    }
}
