/*
 * Describes why a forced arm is blocked. It holds lists of faulted, over-bypassed and system-wide
 * device identifiers, and lists of related areas that are not ready or must be armed first. Three
 * flags cover too many bypasses, pending incidents and a walk test. Each list is null when its key
 * is absent and is omitted again on write, while each flag is always written. Keys not modelled
 * here land in AdditionalProperties rather than being dropped.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class ArmingInfo_whyNotReadyToForceArm
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// Because of DisallowNull, a JSON null for this or any other list here fails
        /// deserialization. An empty array is accepted and gives an empty collection.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("nonBypassableFaultedDevices", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> NonBypassableFaultedDevices { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("tooManyFaultedDevices", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> TooManyFaultedDevices { get; set; }

        /// <summary>
        /// Unlike the neighbouring lists, this is a plain flag and carries no device identifiers.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("tooManyBypassedDevices", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool TooManyBypassedDevices { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("devicesBypassedTooManyTimes", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> DevicesBypassedTooManyTimes { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("systemWideDevicesFaulted", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SystemWideDevicesFaulted { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("relatedAreasNotReadyToArm", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> RelatedAreasNotReadyToArm { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("relatedAreasMustBeArmedFirst", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> RelatedAreasMustBeArmedFirst { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore has no effect on a bool, so an unset flag is written as false,
        /// indistinguishable from an explicit false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("pendingIncidentsInArea", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool PendingIncidentsInArea { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("areaInWalktest", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool AreaInWalktest { get; set; }

        /// <summary>
        /// JsonExtensionData collects every JSON key without a matching property here on read, and
        /// writes those entries back as top-level keys on write.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            // The null-coalescing assignment creates the dictionary once and then reuses it.
            // Assigning null makes the next read create a fresh empty one.
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

}
