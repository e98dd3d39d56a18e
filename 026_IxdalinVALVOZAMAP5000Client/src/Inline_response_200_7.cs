/*
 * Models a permission-model JSON response on top of PermissionModelID. It groups permissions into
 * seven category objects plus a required sync counter. Each category is optional: when absent it
 * stays null and is left out on write, so a reader must null-check it before reading a flag. The
 * category types are the same ones Permissionmodel_body uses, so the same objects can be assigned
 * between response and request.
 */
namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public class Inline_response_200_7 : PermissionModelID 
    {
        /// <summary>
        /// A category present in the JSON must be an object, not null, because DisallowNull fails
        /// on an explicit null. This holds for all seven categories.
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

        [Newtonsoft.Json.JsonPropertyAttribute("userCategoryPermissions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PermissionModel_userCategoryPermissions UserCategoryPermissions { get; set; }
    
        /// <summary>
        /// The only required member here. Newtonsoft.Json throws when it is missing or null, and
        /// Range limits it to non-negative values when validated.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("permissionModelSyncID", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 1.7976931348623157E+308)]        
        public long PermissionModelSyncID { get; set; }
    
    }

}
