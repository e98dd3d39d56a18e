/*
 * Models a smartkey-model JSON response built on SmartkeyModelID. It adds an area scope list, arm
 * and disarm authorities as enums, a disarming time model reference and a required sync counter.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class Inline_response_200_4 : SmartkeyModelID 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("areaScopeList", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> AreaScopeList { get; set; }

        /// <summary>
        /// StringEnumConverter reads and writes the enum by member name instead of by number, and
        /// an unknown name in the JSON fails deserialization. The enum is a value type, so it is
        /// always written, as its default member if unset.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("armAuthority", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]        
        public SmartkeyModelArmAuthority ArmAuthority { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("disarmAuthority", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]        
        public SmartkeyModelDisarmAuthority DisarmAuthority { get; set; }

        /// <summary>
        /// An absent key leaves this null, and it is then omitted on write; an explicit JSON null
        /// is rejected.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("timeModelUsedForDisarming", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimeModelUsedForDisarming { get; set; }

        /// <summary>
        /// This key must be present and non-null on read. Range limits it to 0 and up when
        /// DataAnnotations validation is run.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("smartkeyModelSyncID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 1.7976931348623157E+308)]        
        public long SmartkeyModelSyncID { get; set; }
    
    }

}
