/*
 * Carries the JSON body of an access-model request that derives from Command. It adds an ID, a
 * profile level, a list of area-and-time model references and a sync counter. Newtonsoft.Json
 * reads and writes each of these under the attribute key shown above it.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class Accessmodel_body : Command
    {
        /// <summary>
        /// Required.Always makes Newtonsoft.Json throw if the key is absent or null, while the
        /// DataAnnotations check still accepts an empty string.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("accessModelID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]        
        public string AccessModelID { get; set; }

        /// <summary>
        /// An int can't be null, so NullValueHandling.Ignore never drops it: an unset level is
        /// written as 0.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("accessProfileLevel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int AccessProfileLevel { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("areaAndTimeModelList", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> AreaAndTimeModelList { get; set; }
    
        /// <summary>
        /// The Range upper bound is beyond any long, so validation only rejects negatives, and only
        /// when a DataAnnotations validator is run; Newtonsoft.Json does not check it.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("accessModelSyncID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 1.7976931348623157E+308)]        
        public long AccessModelSyncID { get; set; }
    
    }

}
