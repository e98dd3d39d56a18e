
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class PermissionModel_statusCategoryPermissions
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [Newtonsoft.Json.JsonProperty("mayViewAreaStatus", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayViewAreaStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("mayViewDeviceStatus", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayViewDeviceStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("mayViewDuressAlarm", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayViewDuressAlarm { get; set; }

        [Newtonsoft.Json.JsonProperty("mayViewAlarmCount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayViewAlarmCount { get; set; }

        [Newtonsoft.Json.JsonProperty("mayViewEventMemory", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayViewEventMemory { get; set; }

        [Newtonsoft.Json.JsonProperty("mayViewControlPanelHistory", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayViewControlPanelHistory { get; set; }

        [Newtonsoft.Json.JsonProperty("mayPrintControlPanelHistory", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayPrintControlPanelHistory { get; set; }

        [Newtonsoft.Json.JsonProperty("mayViewControlPanelVersion", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayViewControlPanelVersion { get; set; }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

    }

}
