// Display names of additional-data attributes, registered by the host.
using System.Collections.Concurrent;

namespace Ixdalin.Vms.Shared.AdditionalData
{
    public class AttributeInfoProvider
    {
        private readonly ConcurrentDictionary<string, string> displayNames = new ConcurrentDictionary<string, string>();

        public static AttributeInfoProvider Instance { get; } = new AttributeInfoProvider();

        public void SetDisplayName(string attributeId, string displayName)
        {
            displayNames[attributeId] = displayName;
        }

        /// <summary>Null for an attribute without a registered name.</summary>
        public string GetDisplayName(string attributeId)
        {
            return attributeId != null && displayNames.TryGetValue(attributeId, out var name) ? name : null;
        }
    }
}
