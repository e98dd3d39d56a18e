
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class List26 : TimeModelID
    {
        [Newtonsoft.Json.JsonProperty("referenceDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReferenceDate { get; set; }

        [Newtonsoft.Json.JsonProperty("ignoreSpecialDays", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IgnoreSpecialDays { get; set; }

        [Newtonsoft.Json.JsonProperty("periodInDays", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TimeModel_periodInDays> PeriodInDays { get; set; }

        [Newtonsoft.Json.JsonProperty("specialDays", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SpecialDays { get; set; }

    }

}
