/*
 * Carries the JSON body of a permission-model command derived from Command: a required ID and
 * seven optional permission category objects. Unlike Inline_response_200_7, it has no sync
 * counter. Categories left null are omitted from the written JSON, so a body carries only the
 * categories that were set.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class Permissionmodel_body : Command
    {
        /// <summary>
        /// Required.Always makes serialization throw if the ID is null, and the DataAnnotations
        /// Required accepts an empty string.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("permissionModelID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]        
        public string PermissionModelID { get; set; }

        /// <summary>
        /// A null category is dropped on write, and an absent key leaves the property null on read.
        /// A JSON null for any of the seven categories fails.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("armCategoryPermissions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PermissionModel_armCategoryPermissions ArmCategoryPermissions { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("eventCategoryPermissions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PermissionModel_eventCategoryPermissions EventCategoryPermissions { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("maintenanceCategoryPermissions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PermissionModel_maintenanceCategoryPermissions MaintenanceCategoryPermissions { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("operationsCategoryPermissions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PermissionModel_operationsCategoryPermissions OperationsCategoryPermissions { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("remoteServiceCategoryPermissions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PermissionModel_remoteServiceCategoryPermissions RemoteServiceCategoryPermissions { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("statusCategoryPermissions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PermissionModel_statusCategoryPermissions StatusCategoryPermissions { get; set; }

        /// <summary>
        /// The last of the seven category objects. Each one shares its type with the matching
        /// property of Inline_response_200_7.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("userCategoryPermissions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PermissionModel_userCategoryPermissions UserCategoryPermissions { get; set; }
    
    }

}
