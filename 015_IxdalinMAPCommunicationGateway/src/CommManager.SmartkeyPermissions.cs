/*
 * Exposes operations on smartkey devices, device types, user permissions, permission-to-user
 * links, permission-to-area links and time groups by forwarding each call to the user-database
 * socket of the connection resolved from the caller's session key. Every method follows the same
 * three steps: log the inputs at info level, make one call on
 * GetUserDBConnection(sessionKey).UserDBSocket, then log the result and return it unchanged. This
 * part of the class holds no state of its own and looks the connection up again on each call, so
 * the methods can be called in any order. Write operations pass the session key on to the socket,
 * while read operations pass only their filter argument.
 */
using System;
using System.Collections.Generic;

using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Gateway
{
    public partial class CommManager : MarshalByRefObject, IConnection
    {
        #region SmartkeyDevice wrapper methods

        /// <summary>
        /// This method takes no filter, so what gets deleted is decided entirely by the socket. The
        /// ResponseTypes value it returns is handed back untouched, and nothing here turns a
        /// non-success code into an exception, so callers must check the returned code themselves.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyDevices(string sessionKey) 
        {
            // The IsInfoEnabled check keeps InfoFormat from building the message, including boxing
            // the arguments and calling ToString on them, when info logging is off. Every log call
            // in this file uses the same guard.
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteAllSmartkeyDevices sessionKey={0}", sessionKey);

            // GetUserDBConnection is called again on every call and nothing is cached here. There
            // is no try/catch, so any exception from the lookup or the socket goes straight to the
            // caller and the End line below is never written; a Start entry with no matching End
            // therefore marks a call that threw.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllSmartkeyDevices(sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteAllSmartkeyDevices sessionKey={0}; response={1}", sessionKey, response);

            return response;
        }

        #endregion SmartkeyDevice wrapper methods

        #region SmartkeyDeviceType wrapper methods

        /// <summary>
        /// The argument order flips between layers: the wrapper takes the session key first, but
        /// the socket's write methods take the entity first and the session key last. Keep that
        /// order when adding a new wrapper on this pattern.
        /// </summary>
        public ResponseTypes AddSmartkeyDeviceType(string sessionKey, SmartkeyDeviceType smartkeyDeviceType)
        {
            // The entity is formatted through its ToString in both the Start and End lines, so
            // what the log shows depends on how SmartkeyDeviceType overrides it. A null argument
            // is formatted as an empty string rather than throwing.
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start AddSmartkeyDeviceType sessionKey={0}; smartkeyDeviceType={1}", sessionKey, smartkeyDeviceType);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AddSmartkeyDeviceType(smartkeyDeviceType, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End AddSmartkeyDeviceType sessionKey={0}; smartkeyDeviceType={1}; response={2}", sessionKey, smartkeyDeviceType, response);

            return response;
        }

        /// <summary>
        /// This has the same shape as AddSmartkeyDeviceType. Whether the record must already exist
        /// is left to the socket, which reports the outcome only through the returned
        /// ResponseTypes.
        /// </summary>
        public ResponseTypes ModifySmartkeyDeviceType(string sessionKey, SmartkeyDeviceType smartkeyDeviceType)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start ModifySmartkeyDeviceType sessionKey={0}; smartkeyDeviceType={1}", sessionKey, smartkeyDeviceType);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.ModifySmartkeyDeviceType(smartkeyDeviceType, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End ModifySmartkeyDeviceType sessionKey={0}; smartkeyDeviceType={1}; response={2}", sessionKey, smartkeyDeviceType, response);

            return response;
        }

        /// <summary>
        /// At the socket layer, read methods take no session key; the session only picks which
        /// connection is used. The End line logs response.Count instead of the items, so the log
        /// line stays short however long the list is.
        /// </summary>
        public List<SmartkeyDeviceType> GetAllSmartkeyDeviceTypes(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetAllSmartkeyDeviceTypes sessionKey={0}", sessionKey);

            List<SmartkeyDeviceType> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllSmartkeyDeviceTypes();

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetAllSmartkeyDeviceTypes sessionKey={0}; responseCount={1}", sessionKey, response.Count);

            return response;
        }

        /// <summary>
        /// Returns the device types the socket reports as changed relative to timestamp; the
        /// comparison rule lives in the socket. The full DateTime is passed on, but the log format
        /// shows it only to whole seconds and without its Kind, so two calls whose timestamps
        /// differ by milliseconds look the same in the log.
        /// </summary>
        public List<SmartkeyDeviceType> GetModifiedSmartkeyDeviceTypes(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetModifiedSmartkeyDeviceTypes sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);

            List<SmartkeyDeviceType> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedSmartkeyDeviceTypes(timestamp);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetModifiedSmartkeyDeviceTypes sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);

            return response;
        }

        /// <summary>
        /// The device type is identified only by its Guid, unlike the assignment deletes further
        /// down, which take the whole link object. An unknown Guid is handled by the socket, and
        /// the result is reported through ResponseTypes.
        /// </summary>
        public ResponseTypes DeleteSmartkeyDeviceType(string sessionKey, Guid deviceTypeGuid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteSmartkeyDeviceType sessionKey={0}; deviceTypeGuid={1}", sessionKey, deviceTypeGuid);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteSmartkeyDeviceType(deviceTypeGuid, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteSmartkeyDeviceType sessionKey={0}; deviceTypeGuid={1}; response={2}", sessionKey, deviceTypeGuid, response);

            return response;
        }

        /// <summary>
        /// Only the socket decides whether devices that still refer to these types block the
        /// deletion or are affected by it. This wrapper enforces no order between
        /// DeleteAllSmartkeyDevices and this call.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyDeviceTypes(string sessionKey) 
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteAllSmartkeyDeviceTypes sessionKey={0}", sessionKey);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllSmartkeyDeviceTypes(sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteAllSmartkeyDeviceTypes sessionKey={0}; response={1}", sessionKey, response);

            return response;
        }

        #endregion SmartkeyDeviceType wrapper methods

        #region SmartkeyUserPermission wrapper methods

        /// <summary>
        /// The permission is forwarded together with the session key, so the socket receives the
        /// calling session along with the data. The response code is logged and returned without
        /// being inspected.
        /// </summary>
        public ResponseTypes AddSmartkeyUserPermission(string sessionKey, SmartkeyUserPermission smartkeyUserPermission)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start AddSmartkeyUserPermission sessionKey={0}; smartkeyUserPermission={1}", sessionKey, smartkeyUserPermission);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AddSmartkeyUserPermission(smartkeyUserPermission, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End AddSmartkeyUserPermission sessionKey={0}; smartkeyUserPermission={1}; response={2}", sessionKey, smartkeyUserPermission, response);

            return response;
        }

        /// <summary>
        /// This mirrors AddSmartkeyUserPermission, and the socket decides how the existing record
        /// is matched. The same object is logged in both the Start and End lines, so any change the
        /// socket makes to it could show up in the End line.
        /// </summary>
        public ResponseTypes ModifySmartkeyUserPermission(string sessionKey, SmartkeyUserPermission smartkeyUserPermission)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start ModifySmartkeyUserPermission sessionKey={0}; smartkeyUserPermission={1}", sessionKey, smartkeyUserPermission);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.ModifySmartkeyUserPermission(smartkeyUserPermission, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End ModifySmartkeyUserPermission sessionKey={0}; smartkeyUserPermission={1}; response={2}", sessionKey, smartkeyUserPermission, response);

            return response;
        }

        /// <summary>
        /// This is a single-object lookup by Guid. If the socket returns null, for example for an
        /// unknown Guid, the End line shows an empty response and the caller receives null.
        /// </summary>
        public SmartkeyUserPermission GetSmartkeyUserPermission(string sessionKey, Guid smartkeyUserPermissionGuid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetSmartkeyUserPermission sessionKey={0}; smartkeyUserPermissionGuid={1}", sessionKey, smartkeyUserPermissionGuid);

            SmartkeyUserPermission response = GetUserDBConnection(sessionKey).UserDBSocket.GetSmartkeyUserPermission(smartkeyUserPermissionGuid);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetSmartkeyUserPermission sessionKey={0}; smartkeyUserPermissionGuid={1}; response={2}", sessionKey, smartkeyUserPermissionGuid, response);

            return response;
        }

        /// <summary>
        /// The full list comes from a socket method that takes no arguments, so every session
        /// connected to the same connection sees the same set. Only the item count goes to the log.
        /// </summary>
        public List<SmartkeyUserPermission> GetAllSmartkeyUserPermissions(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetAllSmartkeyUserPermissions sessionKey={0}", sessionKey);

            List<SmartkeyUserPermission> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllSmartkeyUserPermissions();

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetAllSmartkeyUserPermissions sessionKey={0}; responseCount={1}", sessionKey, response.Count);

            return response;
        }

        /// <summary>
        /// This works as a pair with GetAllSmartkeyUserPermissions: the full list and the list
        /// filtered by timestamp come from separate socket methods, and the filtering happens on
        /// the socket side. The timestamp is logged only to whole seconds.
        /// </summary>
        public List<SmartkeyUserPermission> GetModifiedSmartkeyUserPermissions(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetModifiedSmartkeyUserPermissions sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);

            List<SmartkeyUserPermission> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedSmartkeyUserPermissions(timestamp);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetModifiedSmartkeyUserPermissions sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);

            return response;
        }

        /// <summary>
        /// This removes one permission identified by its Guid. The wrapper does nothing to the user
        /// or area links that refer to it; any such handling belongs to the socket.
        /// </summary>
        public ResponseTypes DeleteSmartkeyUserPermission(string sessionKey, Guid smartkeyUserPermissionGuid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteSmartkeyUserPermission sessionKey={0}; smartkeyUserPermissionGuid={1}", sessionKey, smartkeyUserPermissionGuid);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteSmartkeyUserPermission(smartkeyUserPermissionGuid, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteSmartkeyUserPermission sessionKey={0}; smartkeyUserPermissionGuid={1}; response={2}", sessionKey, smartkeyUserPermissionGuid, response);

            return response;
        }

        /// <summary>
        /// The call is forwarded with only the session key, and its scope is decided by the socket.
        /// The End line records the returned code, so a failure is visible in the log even though
        /// nothing is thrown here.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyUserPermissions(string sessionKey) 
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteAllSmartkeyUserPermissions sessionKey={0}", sessionKey);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllSmartkeyUserPermissions(sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteAllSmartkeyUserPermissions sessionKey={0}; response={1}", sessionKey, response);

            return response;
        }

        #endregion SmartkeyUserPermission wrapper methods

        #region SmartkeyPermissionToUserAssignment wrapper methods

        /// <summary>
        /// The assignment travels as one UserSmartkeyPermission object that links a user to a
        /// permission. The wrapper does not check that either side exists; the socket reports that
        /// through ResponseTypes.
        /// </summary>
        public ResponseTypes AssignSmartkeyPermissionToUser(string sessionKey, UserSmartkeyPermission userSmartkeyPermission)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start AssignSmartkeyPermissionToUser sessionKey={0}; userSmartkeyPermission={1}", sessionKey, userSmartkeyPermission);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AssignSmartkeyPermissionToUser(userSmartkeyPermission, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End AssignSmartkeyPermissionToUser sessionKey={0}; userSmartkeyPermission={1}; response={2}", sessionKey, userSmartkeyPermission, response);

            return response;
        }

        /// <summary>
        /// This looks up by user Guid, while GetUsersAssignedToSmartkeyPermission looks up by
        /// permission Guid. Both return the same link type, so callers read whichever side they
        /// need from each item.
        /// </summary>
        public List<UserSmartkeyPermission> GetSmartkeyPermissionsAssignedToUser(string sessionKey, Guid userGuid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetSmartkeyPermissionsAssignedToUser sessionKey={0}; userGuid={1}", sessionKey, userGuid);

            List<UserSmartkeyPermission> response = GetUserDBConnection(sessionKey).UserDBSocket.GetSmartkeyPermissionsAssignedToUser(userGuid);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetSmartkeyPermissionsAssignedToUser sessionKey={0}; userGuid={1}; responseCount={2}", sessionKey, userGuid, response.Count);

            return response;
        }

        /// <summary>
        /// This is the reverse direction of GetSmartkeyPermissionsAssignedToUser. The Guid names a
        /// permission, and each returned link carries one user assigned to it.
        /// </summary>
        public List<UserSmartkeyPermission> GetUsersAssignedToSmartkeyPermission(string sessionKey, Guid smartkeyUserPermissionGuid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetUsersAssignedToSmartkeyPermission sessionKey={0}; smartkeyUserPermissionGuid={1}", sessionKey, smartkeyUserPermissionGuid);

            List<UserSmartkeyPermission> response = GetUserDBConnection(sessionKey).UserDBSocket.GetUsersAssignedToSmartkeyPermission(smartkeyUserPermissionGuid);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetUsersAssignedToSmartkeyPermission sessionKey={0}; smartkeyUserPermissionGuid={1}; responseCount={2}", sessionKey, smartkeyUserPermissionGuid, response.Count);

            return response;
        }

        /// <summary>
        /// This returns every permission-to-user link, not grouped in any way here. Only the count
        /// is logged, so the links themselves never appear in the log.
        /// </summary>
        public List<UserSmartkeyPermission> GetAllSmartkeyPermissionsToUserAssignments(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetAllSmartkeyPermissionsToUserAssignments sessionKey={0}", sessionKey);

            List<UserSmartkeyPermission> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllSmartkeyPermissionsToUserAssignments();

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetAllSmartkeyPermissionsToUserAssignments sessionKey={0}; responseCount={1}", sessionKey, response.Count);

            return response;
        }

        /// <summary>
        /// This is the timestamp-filtered form of GetAllSmartkeyPermissionsToUserAssignments, with
        /// filtering done by the socket. The log shows the timestamp to whole seconds in the
        /// current culture's separators.
        /// </summary>
        public List<UserSmartkeyPermission> GetModifiedSmartkeyPermissionsToUserAssignments(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetModifiedSmartkeyPermissionsToUserAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);

            List<UserSmartkeyPermission> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedSmartkeyPermissionsToUserAssignments(timestamp);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetModifiedSmartkeyPermissionsToUserAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);

            return response;
        }

        /// <summary>
        /// The link to remove is passed as the whole object rather than as a Guid, and the socket
        /// decides which of its fields identify the link. The object is logged through its ToString
        /// in both the Start and End lines.
        /// </summary>
        public ResponseTypes DeleteSmartkeyPermissionToUserAssignment(string sessionKey, UserSmartkeyPermission userSmartkeyPermission)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteSmartkeyPermissionToUserAssignment sessionKey={0}; userSmartkeyPermission={1}", sessionKey, userSmartkeyPermission);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteSmartkeyPermissionToUserAssignment(userSmartkeyPermission, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteSmartkeyPermissionToUserAssignment sessionKey={0}; userSmartkeyPermission={1}; response={2}", sessionKey, userSmartkeyPermission, response);

            return response;
        }

        /// <summary>
        /// This clears permission-to-user links through the socket, using the session key alone.
        /// The permissions and users themselves are not named in this call.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyPermissionToUserAssignments(string sessionKey) 
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteAllSmartkeyPermissionToUserAssignments sessionKey={0}", sessionKey);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllSmartkeyPermissionToUserAssignments(sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteAllSmartkeyPermissionToUserAssignments sessionKey={0}; response={1}", sessionKey, response);

            return response;
        }

        #endregion SmartkeyPermissionToUserAssignment wrapper methods

        #region SmartkeyPermissionToAreaAssignment wrapper methods

        /// <summary>
        /// SKUserPermissionArea links a permission to an area, and the whole object is passed on
        /// together with the session key. The wrapper only logs and relays, and the socket's
        /// response code is the only result.
        /// </summary>
        public ResponseTypes AssignSmartkeyPermissionToArea(string sessionKey, SKUserPermissionArea smartkeyUserPermissionArea)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start AssignSmartkeyPermissionToArea sessionKey={0}; smartkeyUserPermissionArea={1}", sessionKey, smartkeyUserPermissionArea);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AssignSmartkeyPermissionToArea(smartkeyUserPermissionArea, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End AssignSmartkeyPermissionToArea sessionKey={0}; smartkeyUserPermissionArea={1}; response={2}", sessionKey, smartkeyUserPermissionArea, response);

            return response;
        }

        /// <summary>
        /// Areas are keyed by the string areaSiid, while permissions use Guids. A null areaSiid is
        /// logged as empty text and passed on to the socket unchanged.
        /// </summary>
        public List<SKUserPermissionArea> GetSmartkeyPermissionsAssignedToArea(string sessionKey, string areaSiid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetSmartkeyPermissionsAssignedToArea sessionKey={0}; areaSiid={1}", sessionKey, areaSiid);

            List<SKUserPermissionArea> response = GetUserDBConnection(sessionKey).UserDBSocket.GetSmartkeyPermissionsAssignedToArea(areaSiid);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetSmartkeyPermissionsAssignedToArea sessionKey={0}; areaSiid={1}; responseCount={2}", sessionKey, areaSiid, response.Count);

            return response;
        }

        /// <summary>
        /// Given a permission Guid, this returns the area links that point to it, which is the
        /// reverse of GetSmartkeyPermissionsAssignedToArea. Only the number of links is logged.
        /// </summary>
        public List<SKUserPermissionArea> GetAreasAssignedToSmartkeyPermission(string sessionKey, Guid smartkeyUserPermissionGuid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetAreasAssignedToSmartkeyPermission sessionKey={0}; smartkeyUserPermissionGuid={1}", sessionKey, smartkeyUserPermissionGuid);

            List<SKUserPermissionArea> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAreasAssignedToSmartkeyPermission(smartkeyUserPermissionGuid);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetAreasAssignedToSmartkeyPermission sessionKey={0}; smartkeyUserPermissionGuid={1}; responseCount={2}", sessionKey, smartkeyUserPermissionGuid, response.Count);

            return response;
        }

        /// <summary>
        /// This returns all permission-to-area links through a socket call that takes no arguments.
        /// The session key only chooses the connection and appears in the log.
        /// </summary>
        public List<SKUserPermissionArea> GetAllSmartkeyPermissionToAreaAssignments(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetAllSmartkeyPermissionToAreaAssignments sessionKey={0}", sessionKey);

            List<SKUserPermissionArea> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllSmartkeyPermissionToAreaAssignments();

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetAllSmartkeyPermissionToAreaAssignments sessionKey={0}; responseCount={1}", sessionKey, response.Count);

            return response;
        }

        /// <summary>
        /// This is the timestamp-filtered form of GetAllSmartkeyPermissionToAreaAssignments, and
        /// the filtering is done by the socket. The full DateTime goes to the socket, while the log
        /// keeps only whole seconds.
        /// </summary>
        public List<SKUserPermissionArea> GetModifiedSmartkeyPermissionToAreaAssignments(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetModifiedSmartkeyPermissionToAreaAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);

            List<SKUserPermissionArea> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedSmartkeyPermissionToAreaAssignments(timestamp);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetModifiedSmartkeyPermissionToAreaAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);

            return response;
        }

        /// <summary>
        /// As with the user links, the area link is identified by passing the whole object, and the
        /// socket decides which of its fields select the row to remove.
        /// </summary>
        public ResponseTypes DeleteSmartkeyPermissionToAreaAssignment(string sessionKey, SKUserPermissionArea smartkeyUserPermissionArea)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteSmartkeyPermissionToAreaAssignment sessionKey={0}; smartkeyUserPermissionArea={1}", sessionKey, smartkeyUserPermissionArea);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteSmartkeyPermissionToAreaAssignment(smartkeyUserPermissionArea, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteSmartkeyPermissionToAreaAssignment sessionKey={0}; smartkeyUserPermissionArea={1}; response={2}", sessionKey, smartkeyUserPermissionArea, response);

            return response;
        }

        /// <summary>
        /// This forwards a request to remove permission-to-area links, carrying only the session
        /// key. The returned code is logged and passed back unchanged.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyPermissionToAreaAssignments(string sessionKey) 
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteAllSmartkeyPermissionToAreaAssignments sessionKey={0}", sessionKey);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllSmartkeyPermissionToAreaAssignments(sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteAllSmartkeyPermissionToAreaAssignments sessionKey={0}; response={1}", sessionKey, response);

            return response;
        }

        #endregion SmartkeyPermissionToAreaAssignment wrapper methods

        #region SmartkeyTimeGroup wrapper methods

        /// <summary>
        /// The time group is forwarded with the session key last, matching the socket's order for
        /// all write methods. How the group is formatted in the log depends on the ToString of
        /// SmartkeyTimeGroup.
        /// </summary>
        public ResponseTypes AddSmartkeyTimeGroup(string sessionKey, SmartkeyTimeGroup smartkeyTimeGroup)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start AddSmartkeyTimeGroup sessionKey={0}; smartkeyTimeGroup={1}", sessionKey, smartkeyTimeGroup);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AddSmartkeyTimeGroup(smartkeyTimeGroup, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End AddSmartkeyTimeGroup sessionKey={0}; smartkeyTimeGroup={1}; response={2}", sessionKey, smartkeyTimeGroup, response);

            return response;
        }

        /// <summary>
        /// This follows the same path as AddSmartkeyTimeGroup. The socket decides how the existing
        /// group is found and reports success or failure only through ResponseTypes.
        /// </summary>
        public ResponseTypes ModifySmartkeyTimeGroup(string sessionKey, SmartkeyTimeGroup smartkeyTimeGroup)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start ModifySmartkeyTimeGroup sessionKey={0}; smartkeyTimeGroup={1}", sessionKey, smartkeyTimeGroup);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.ModifySmartkeyTimeGroup(smartkeyTimeGroup, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End ModifySmartkeyTimeGroup sessionKey={0}; smartkeyTimeGroup={1}; response={2}", sessionKey, smartkeyTimeGroup, response);

            return response;
        }

        /// <summary>
        /// This looks up one time group by Guid. A null result from the socket is logged as an
        /// empty response and returned to the caller as null.
        /// </summary>
        public SmartkeyTimeGroup GetSmartkeyTimeGroup(string sessionKey, Guid smartkeyTimeGroupGuid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetSmartkeyTimeGroup sessionKey={0}; smartkeyTimeGroupGuid={1}", sessionKey, smartkeyTimeGroupGuid);

            SmartkeyTimeGroup response = GetUserDBConnection(sessionKey).UserDBSocket.GetSmartkeyTimeGroup(smartkeyTimeGroupGuid);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetSmartkeyTimeGroup sessionKey={0}; smartkeyTimeGroupGuid={1}; response={2}", sessionKey, smartkeyTimeGroupGuid, response);

            return response;
        }

        /// <summary>
        /// This returns every time group from the socket's argument-free read. The End line logs
        /// the list size instead of its contents.
        /// </summary>
        public List<SmartkeyTimeGroup> GetAllSmartkeyTimeGroups(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetAllSmartkeyTimeGroups sessionKey={0}", sessionKey);

            List<SmartkeyTimeGroup> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllSmartkeyTimeGroups();

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetAllSmartkeyTimeGroups sessionKey={0}; responseCount={1}", sessionKey, response.Count);

            return response;
        }

        /// <summary>
        /// This returns the time groups the socket reports as changed relative to timestamp. The
        /// logged timestamp is shown to whole seconds, while the value passed to the socket keeps
        /// full precision.
        /// </summary>
        public List<SmartkeyTimeGroup> GetModifiedSmartkeyTimeGroups(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start GetModifiedSmartkeyTimeGroups sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);

            List<SmartkeyTimeGroup> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedSmartkeyTimeGroups(timestamp);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End GetModifiedSmartkeyTimeGroups sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);

            return response;
        }

        /// <summary>
        /// This deletes one time group by its Guid. How links that refer to the group are handled
        /// is left to the socket, and the caller sees only the returned code.
        /// </summary>
        public ResponseTypes DeleteSmartkeyTimeGroup(string sessionKey, Guid smartkeyTimeGroupGuid)
        {
            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("Start DeleteSmartkeyTimeGroup sessionKey={0}; smartkeyTimeGroupGuid={1}", sessionKey, smartkeyTimeGroupGuid);

            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteSmartkeyTimeGroup(smartkeyTimeGroupGuid, sessionKey);

            if (m_Logger.IsInfoEnabled)
                m_Logger.InfoFormat("End DeleteSmartkeyTimeGroup sessionKey={0}; smartkeyTimeGroupGuid={1}; response={2}", sessionKey, smartkeyTimeGroupGuid, response);

            return response;
        }
        #endregion SmartkeyTimeGroup wrapper methods

    }
}
