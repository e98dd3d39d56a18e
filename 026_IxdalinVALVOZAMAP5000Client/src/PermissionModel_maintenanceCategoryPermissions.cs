
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class PermissionModel_maintenanceCategoryPermissions
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [Newtonsoft.Json.JsonProperty("mayAdjustControlCenterVolume/Backlight", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayAdjustControlCenterVolume_Backlight { get; set; }

        [Newtonsoft.Json.JsonProperty("mayChangeOutputState", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayChangeOutputState { get; set; }

        [Newtonsoft.Json.JsonProperty("maySetDateTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MaySetDateTime { get; set; }

        [Newtonsoft.Json.JsonProperty("mayTestBell", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayTestBell { get; set; }

        [Newtonsoft.Json.JsonProperty("mayTestMotionDetectors", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayTestMotionDetectors { get; set; }

        [Newtonsoft.Json.JsonProperty("mayWalkTestAutomaticPoints", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayWalkTestAutomaticPoints { get; set; }

        [Newtonsoft.Json.JsonProperty("mayWalkTestPoints", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayWalkTestPoints { get; set; }

        [Newtonsoft.Json.JsonProperty("mayChangeNetworkSetting", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayChangeNetworkSetting { get; set; }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

    }

}
