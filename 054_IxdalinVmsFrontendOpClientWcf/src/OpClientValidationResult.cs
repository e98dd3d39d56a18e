using System;
using Ixdalin.Vms.Core;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Data Transport Object for validation result.
    /// </summary>
    public class OpClientValidationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpClientValidationResult"/> class.
        /// </summary>
        /// <param name="result">The validation result.</param>
        /// <param name="groupId">The group id which has been used for authentication.</param>
        /// <param name="permissionGroupId">The permission group id.</param>
        public OpClientValidationResult(AuthenticationResult result, Guid groupId, Guid permissionGroupId)
        {
            // A plain immutable carrier; the ids are taken as given and may be Guid.Empty.
            Result = result;
            GroupId = groupId;
            PermissionGroupId = permissionGroupId;
        }

        /// <summary>
        /// Gets the validation result.
        /// </summary>
        public AuthenticationResult Result { get; }

        /// <summary>
        /// Gets the group id which has been used for authentication
        /// </summary>
        public Guid GroupId { get; }

        /// <summary>
        /// Gets the permission group id.
        /// </summary>
        public Guid PermissionGroupId { get; }
    }
}
