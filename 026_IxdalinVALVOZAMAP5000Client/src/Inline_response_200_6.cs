/*
 * Models an access-model JSON response on top of AccessModelID: a profile level, references to
 * area-and-time models and a required sync counter.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class Inline_response_200_6 : AccessModelID 
    {
        /// <summary>
        /// Always written, as 0 when unset, because an int is never null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("accessProfileLevel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int AccessProfileLevel { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("areaAndTimeModelList", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> AreaAndTimeModelList { get; set; }
    
        /// <summary>
        /// A missing or null value throws on read. Range rejects negatives, but only under
        /// DataAnnotations validation.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("accessModelSyncID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 1.7976931348623157E+308)]        
        public long AccessModelSyncID { get; set; }
    
    }

}
