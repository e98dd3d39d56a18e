using System;
using Ixdalin.Vms.Frontend.OpClient.Wcf.DataAccess;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Interface of the WCF proxy for the <see cref="IDataAccessServiceClient" />
    /// </summary>
    public interface IDataAccessServiceClient
    {
        /// <summary>
        /// Gets the version of the server.
        /// </summary>
        Version ServerVersion { get; }

        /// <summary>
        /// Connects and authenticates to the designated server. The authentication result is stored locally.
        /// </summary>
        /// <returns>The authentication result. In case of authentication error the return
        /// value is null.</returns>
        AuthenticationResult ConnectAndAuthenticate();

        /// <summary>
        /// Gets the logged in users group for this session.
        /// </summary>
        /// <returns>An invalid group in case of authentication error.</returns>
        AuthenticationGroupEntity GetLoggedInUsersGroup();

        /// <summary>
        /// Gets information about this session.
        /// </summary>
        AuthenticatedSessionInfo AuthenticatedSessionInfo { get; }

        /// <summary>
        /// Gets the DeviceTypeInfos for the given deviceTypeIds. If the length of the input parameter and of the result do not match, the method most likely failed.
        /// </summary>
        /// <param name="deviceTypeIds">
        /// The device type ids for which to get the infos.
        /// </param>
        /// <returns>
        /// The DeviceTypeInfos for the deviceTypeIds.
        /// </returns>
        DeviceTypeInfo[] GetDeviceTypeInfos(string[] deviceTypeIds);

        /// <summary>
        /// Gets the DeviceTypeInfo for the given object.
        /// </summary>
        /// <param name="objectId">
        /// The id of the object for which to get the info.
        /// </param>
        /// <returns>
        /// The device type info of the object.</returns>
        DeviceTypeInfo GetDeviceTypeInfo(Guid objectId);

        /// <summary>
        /// Gets the logical tree entities with the given logical numbers. If the method fails, entities with the correct length but null values are returned.
        /// </summary>
        /// <param name="logicalNumbers">
        /// The logical numbers for which the Entity have to be returned.
        /// </param>
        /// <param name="entityType">
        /// The Entity type of the requested Entitys.
        /// </param>
        /// <returns>
        /// An Array of Entitys belonging to the given LogicalNumbers.
        /// </returns>
        Entity[] GetEntitiesByLogicalNumbers(int[] logicalNumbers, int entityType);

        /// <summary>
        /// Gets the logical tree items associated with the given configuration object id. If the method fails, an empty array is returned.
        /// </summary>
        /// <param name="entityId">
        /// The identifier for which the logical tree items are to be returned.
        /// </param>
        /// <returns>
        /// A list of identifiers of the logical tree items associated with the given configuration object id.
        /// </returns>
        Guid[] GetIdsOfAssociatedLogicalTreeItems(Guid entityId);

        /// <summary>
        /// Gets the Entitys of the configuration tree associated with the given entityId. In case the call fails an Entity with an invalid entityId is returned.
        /// </summary>
        /// <param name="entityIds">
        /// The entityIds for which the entitys are to be returned.
        /// </param>
        /// <returns>
        /// An array of Entitys of the configuration tree associated with the given entityId.
        /// </returns>
        Entity[] GetEntitiesByIds(Guid[] entityIds);

        /// <summary>
        /// Checks whether a feature is licensed or not.
        /// </summary>
        /// <param name="featureName">
        /// The feature name.
        /// </param>
        /// <returns>
        /// True if the feature is licensed, false otherwise.
        /// </returns>
        bool IsFeatureLicensed(string featureName);

        /// <summary>
        /// Gets or sets a value indicating whether the client has enabled session notifications changes. See <see cref="SessionNotificationReceived" />.
        /// </summary>
        bool SessionNotificationsEnabled { get; set; }

        /// <summary>
        /// Validates the specified credentials and returns a result that describes whether the credentials are valid and (if valid) whether the user is authorized to use the specified application.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <param name="authApplicationType">Type of the authentication application.</param>
        /// <returns>Result of the validation process.</returns>
        OpClientValidationResult ValidateCredentials(UserCredentials credentials, AuthApplicationType authApplicationType);

        /// <summary>
        /// Raised when one of the following events occurs: a session timed out, a spy joined or a spy left.
        /// </summary>
        event EventHandler<SessionNotificationEventArgs> SessionNotificationReceived;
    }
}
