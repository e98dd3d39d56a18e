/*
 * Holds the arm-category permission flags of a permission model as nine booleans; both
 * Inline_response_200_7 and Permissionmodel_body use it. Bools are never null, so every flag is
 * written on serialization and an absent key reads as false, making missing and denied look the
 * same. Unknown keys are kept in AdditionalProperties.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class PermissionModel_armCategoryPermissions
    {
        /// <summary>
        /// Backing field for AdditionalProperties, left null until that property is first read.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// Each flag is optional on read, but a JSON null fails under DisallowNull.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("mayArmArea", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayArmArea { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("mayArmWithActiveTamper", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayArmWithActiveTamper { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("mayDisarmArea", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayDisarmArea { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("mayDisarmOnlyFromAlarm", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayDisarmOnlyFromAlarm { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("mayBypassDetector", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayBypassDetector { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("mayForceBypassDetectorsInArea", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayForceBypassDetectorsInArea { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("mayUnBypassDetector", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayUnBypassDetector { get; set; }

        /// <summary>
        /// The incoming JSON key must use this spelling for the value to bind. A differently
        /// spelled key would end up in AdditionalProperties instead.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("mayUnBypassforciblybypassedDetectorsInAr", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MayUnBypassforciblybypassedDetectorsInAr { get; set; }

        /// <summary>
        /// The JSON key contains a slash, which C# names can't, so the attribute maps it to a
        /// property with an underscore. Renaming either side breaks the binding.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("maySwitchInternalProgramOn/Off", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool MaySwitchInternalProgramOn_Off { get; set; }

        /// <summary>
        /// Unmatched keys from the JSON are stored here and written back out alongside the nine
        /// flags.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            // Creates the dictionary on first access, so callers can add entries without a null
            // check.
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

}
