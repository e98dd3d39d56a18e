/*
 * Models an area-and-time model JSON response on top of AreaAndTimeModelID. It carries the same
 * optional permission-set, area and time model members as Areaandtimemodel_body, plus its required
 * sync counter. It has a different base, so it is not interchangeable with that body type even
 * though the member lists match.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class Inline_response_200_5 : AreaAndTimeModelID 
    {
        /// <summary>
        /// Each of the four permission-set strings may be absent, in which case it stays null and
        /// is omitted again on write. A JSON null is rejected.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("alwaysAllowedPermissionSet", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AlwaysAllowedPermissionSet { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("restrictedByAreaPermissionSet", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RestrictedByAreaPermissionSet { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("restrictedByTimePermissionSet", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RestrictedByTimePermissionSet { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("restrictedByAreaAndTimePermissionSet", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RestrictedByAreaAndTimePermissionSet { get; set; }

        /// <summary>
        /// An absent key leaves this null. An empty array gives an empty collection, which is
        /// written back as [] rather than dropped.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("areaList", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> AreaList { get; set; }

        /// <summary>
        /// Optional and nullable in memory, but a JSON null for it fails under DisallowNull.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("timeModelID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimeModelID { get; set; }
    
        /// <summary>
        /// Reading throws when this key is missing. On write it appears even when it is 0.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("areaAndTimeModelSyncID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 1.7976931348623157E+308)]        
        public long AreaAndTimeModelSyncID { get; set; }
    
    }

}
