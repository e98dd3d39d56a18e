/*
 * Describes why a disarm is blocked, as read from JSON. It holds lists of area and virtual output
 * identifiers that stand in the way, plus a flag for an active blocking time. Every member is
 * optional on read. Keys not declared here are kept in AdditionalProperties, so a round trip
 * writes them back.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class ArmingInfo_whyNotReadyToDisarm
    {
        /// <summary>
        /// Backing store for AdditionalProperties, created on the first read of that property.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [Newtonsoft.Json.JsonPropertyAttribute("relatedAreasNotReadyToDisarm", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> RelatedAreasNotReadyToDisarm { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("relatedAreasMustBeDisarmedFirst", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> RelatedAreasMustBeDisarmedFirst { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("virtualOutputsOffPreventsDisarming", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> VirtualOutputsOffPreventsDisarming { get; set; }

        /// <summary>
        /// A bool is always written, so an absent flag and a false one both serialize as false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("activeBlockingTimePreventsDisarming", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ActiveBlockingTimePreventsDisarming { get; set; }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            // Lazily creates an empty dictionary, so the getter never returns null, even after
            // null is assigned through the setter.
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

}
