/*
 * Builds display entries from raw attribute/value pairs and decides which ones the user may not
 * see. ConvertList first checks the whole set for a marker pair that hides everything. Otherwise
 * it gathers the keys named by "$$HIDE " values, then creates one entry per pair with its hidden
 * flag set.
 */
using System.Collections.Generic;
using System.Linq;

using Ixdalin.Vms.Shared.AdditionalData;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public class AdditionalDataEntry
    {
        public string AttributeId { get; }

        public string Data { get; }

        public bool IsHidden { get; }

        /// <summary>
        /// Looks the name up on every read, so it follows the provider's current state, and falls
        /// back to the raw id when no name is known.
        /// </summary>
        public string AttributeDisplayName
        {
            get
            {
                string name = AttributeInfoProvider.Instance.GetDisplayName(AttributeId);
                return name ?? AttributeId;
            }
        }

        public AdditionalDataEntry(string attributeId, string data) : this(attributeId, data, false)
        {
        }

        public AdditionalDataEntry(string attributeId, string data, bool isHidden)
        {
            AttributeId = attributeId;
            Data = data;
            IsHidden = isHidden;
        }
        
        public static AdditionalDataEntry[] ConvertList(ICollection<KeyValuePair<string, string>> data)
        {
            // A null input gives null, not an empty array.
            if (data == null) return null;
            
            List<string> hiddenAttributes = null;

            bool hideAll = data.Any(IndicatesAllDataHidden);
            
            if (!hideAll)
            {
                foreach (var p in data)
                {
                    // Example: with {A:"$$HIDE B,C", B:"x", D:null}, A (the marker itself), B and
                    // the listed C are hidden, and D is hidden because its value is null. Names
                    // may be separated by spaces, commas or semicolons, and the prefix match is
                    // case-sensitive.
                    if (p.Value?.StartsWith("$$HIDE ", System.StringComparison.Ordinal) ?? false)
                    {
                        hiddenAttributes = hiddenAttributes ?? new List<string>();
                        hiddenAttributes.Add(p.Key);
                        hiddenAttributes.AddRange(p.Value.Substring("$$HIDE ".Length).Split(new[] {' ', ',', ';'}, System.StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }
            return data.Select(pair => 
                new AdditionalDataEntry(pair.Key, pair.Value, hideAll || (hiddenAttributes?.Contains(pair.Key) ?? false) || pair.Value == null)).ToArray();
        }

        private static bool IndicatesAllDataHidden(KeyValuePair<string, string> keyValuePair)
        {
            // Both checks need exact, case-sensitive equality of key and value. The second
            // compares against the decimal text of long.MaxValue - 1.
            if (string.Equals(keyValuePair.Key, "Application") && string.Equals(keyValuePair.Value, "$$HIDDEN_DATA_APPLICATION"))
            {
                return true;
            }
            if (string.Equals(keyValuePair.Key, "ExternalAlarmId") && string.Equals(keyValuePair.Value, (long.MaxValue - 1L).ToString()))
            {
                return true;
            }
            return false;
        }
    }
}
