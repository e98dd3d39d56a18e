/*
 * Holds the JSON body of an area-and-time model command: an ID, four permission-set references, an
 * area list, a time model reference and a sync counter. The ID and the sync counter must be
 * present when reading, and the other members may be left out. Null strings and null lists are
 * omitted on write, so the body carries only the members that were set.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class Areaandtimemodel_body : Command
    {
        [Newtonsoft.Json.JsonPropertyAttribute("areaAndTimeModelID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]        
        public string AreaAndTimeModelID { get; set; }

        /// <summary>
        /// DisallowNull lets the key be missing on read but makes an explicit JSON null fail. The
        /// same rule applies to the next three permission-set strings.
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
        /// A null list is skipped on write, while an empty list is written as [].
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("areaList", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> AreaList { get; set; }

        /// <summary>
        /// An absent key leaves this null, and it is then left out of the written JSON.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("timeModelID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimeModelID { get; set; }
    
        /// <summary>
        /// Unlike the optional members, this long is always written, as 0 if never set, and reading
        /// fails without it. Range allows only 0 upward, and only when validated.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("areaAndTimeModelSyncID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 1.7976931348623157E+308)]        
        public long AreaAndTimeModelSyncID { get; set; }
    
    }

}
