/*
 * Serves as the gateway's pass-through for user-database requests: passcode reads, access profiles
 * and their user assignments, allowed operations, and area time models and their area assignments.
 * Each public method here follows the same three steps. It writes a start entry when info logging
 * is enabled, resolves the session's user-database connection through GetUserDBConnection and
 * forwards the call to its UserDBSocket, then writes an end entry with the response or list count
 * and returns the socket's result unchanged. No state is kept between calls apart from the shared
 * m_Logger and whatever GetUserDBConnection resolves from the session key. Write operations also
 * pass the session key on to the socket, while reads pass only their lookup argument, and because
 * the class derives from MarshalByRefObject, remote callers reach these methods through a proxy.
 */
using System;
using System.Collections.Generic;
using log4net;
using Ixdalin.MAP.Communication.Common;
namespace Ixdalin.MAP.Communication.Gateway
{
    public partial class CommManager : MarshalByRefObject, IConnection
    {
        #region UserDB related functions


        /// <summary>
        /// Method to request for a list of passwords of user.
        /// </summary>
        /// <param name="sessionKey">Key of the current session</param>
        /// <param name="userGuid">GUID of the user needs to retrieve password.</param>
        /// <returns>List of passwords of user.</returns>
        public List<Password> GetUserPasscodes(String sessionKey, System.Guid userGuid)
        {
            // The IsInfoEnabled check skips building the formatted message when info logging is
            // off, so the arguments are not formatted on every call; the same guard wraps both log
            // calls in every method below.
            if (m_Logger.IsInfoEnabled)
            {
                // The start entry is written before the connection lookup, so a call that fails
                // inside GetUserDBConnection still leaves this line in the log with the session
                // key and user GUID.
                m_Logger.InfoFormat(
                    "Start GetUserPasscodes sessionKey={0}; userGuid={1}",
                    sessionKey, userGuid );
            }

            // The connection is resolved from the session key on each call rather than held in a
            // field; any exception from the lookup or from the socket propagates to the caller,
            // and the end entry below is then never written.
            var list = GetUserDBConnection( sessionKey ).UserDBSocket.GetUserPasscodes( userGuid );

            if (m_Logger.IsInfoEnabled)
            {
                // Only the number of returned passwords is logged, not their contents, so passcode
                // values do not reach the log from this method.
                m_Logger.InfoFormat(
                    "End GetUserPasscodes sessionKey={0}; userGuid={1}; responseCount={2}",
                    sessionKey, userGuid, list.Count );
            }

            // The list is returned exactly as the socket produced it; the gateway does no
            // filtering, copying or sorting.
            return list;
        }

        /// <summary>
        /// Retrieve All userPasscodes.
        /// </summary>
        /// <param name="sessionKey">Session key of the current session.</param>
        /// <returns>List of all passwords.</returns>
        public List<Password> GetAllUserPasscodes(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // Unlike GetUserPasscodes there is no user filter, so the start entry carries only
                // the session key.
                m_Logger.InfoFormat(
                    "Start GetAllUserPasscodes sessionKey={0}",
                    sessionKey );
            }

            // The socket call takes no arguments here; the session key serves only to choose which
            // user-database connection handles the request.
            var list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllUserPasscodes();

            if (m_Logger.IsInfoEnabled)
            {
                // For a full dump the count is the figure recorded: a result of 250 passcodes logs
                // responseCount=250 and nothing about individual entries.
                m_Logger.InfoFormat(
                    "End GetAllUserPasscodes sessionKey={0}; responseCount={1}",
                    sessionKey, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Method to request for a list of recently modified passwords.
        /// </summary>
        /// <param name="sessionKey">Key of the current session</param>
        /// <param name="timestamp">Retrieve changed time passwords after this date time.</param>
        /// <returns>List of recently modified passwords, modified after given timestamp.</returns>
        public List<Password> GetModifiedPasscodes(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The custom format prints month, day and year and a 24-hour clock down to whole
                // seconds; .NET replaces the slash and colon with the current culture's
                // separators, and milliseconds are dropped, so two timestamps less than a second
                // apart log identically.
                m_Logger.InfoFormat(
                    "Start GetModifiedPasscodes sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
                    sessionKey, timestamp);
            }

            // The timestamp is passed on unchanged, with no conversion of its Kind or time zone,
            // so the caller's value is exactly what the socket receives.
            var list = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedPasscodes(timestamp);

            if (m_Logger.IsInfoEnabled)
            {
                // The timestamp is logged again at the end so the start and end entries of one
                // request can be matched when several sessions interleave in the log.
                m_Logger.InfoFormat(
                    "End GetModifiedPasscodes sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
                    sessionKey, timestamp, list.Count);
            }

            return list;
        }

        #endregion

        #region Access Profile, AllowedOperations and User Access Profile Methods

        /// <summary>
        /// Add new access profile to the database
        /// </summary>
        public ResponseTypes AddAccessProfile(String sessionKey, AccessProfile accessProfile)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The access profile is written through its ToString, so what appears in the log
                // depends on how AccessProfile formats itself.
                m_Logger.InfoFormat(
                    "Start AddAccessProfile sessionKey={0}; accessProfile={1}",
                    sessionKey, accessProfile );
            }

            // The session key is used twice: first to resolve the connection, then forwarded as
            // the socket call's last argument, a pattern all write methods in this file share and
            // no read method does.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.AddAccessProfile( accessProfile, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End AddAccessProfile sessionKey={0}; accessProfile={1}; response={2}",
                    sessionKey, accessProfile, response );
            }

            // The ResponseTypes value from the socket is returned as is; the gateway does not
            // interpret success or failure codes itself.
            return response;
        }

        /// <summary>
        /// Modify access profile in the database
        /// </summary>
        public ResponseTypes ModifyAccessProfile(String sessionKey, AccessProfile accessProfile)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The placeholder is labelled accessProfileName but receives the whole profile
                // object, so the logged text is the profile's ToString output.
                m_Logger.InfoFormat(
                    "Start ModifyAccessProfile sessionKey={0}; accessProfileName={1}",
                    sessionKey, accessProfile );
            }

            // Modification takes the same resolve-then-forward path as AddAccessProfile, with the
            // session key forwarded after the profile and no validation in the gateway.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.ModifyAccessProfile( accessProfile, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End ModifyAccessProfile sessionKey={0}; accessProfileName={1}; response={2}",
                    sessionKey, accessProfile, response );
            }

            return response;
        }

        /// <summary>
        /// Delete access profile from the database
        /// </summary>
        public ResponseTypes DeleteAccessProfile(String sessionKey, Guid accessProfileGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // Deletion is identified by GUID alone, so only the identifier, not the profile
                // content, is recorded in the log.
                m_Logger.InfoFormat(
                    "Start DeleteAccessProfile sessionKey={0}; accessProfileGuid={1}",
                    sessionKey, accessProfileGuid );
            }

            // The GUID is forwarded without any local existence check; whatever the socket reports
            // for an unknown identifier is what the caller receives.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAccessProfile( accessProfileGuid, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAccessProfile sessionKey={0}; accessProfileGuid={1}; response={2}",
                    sessionKey, accessProfileGuid, response );
            }

            return response;
        }

        /// <summary>
        /// Delete all access profiles from the database
        /// </summary>
        public ResponseTypes DeleteAllAccessProfiles(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // Only the session key is taken, so this entry gives no indication of how many
                // profiles the request will affect.
                m_Logger.InfoFormat(
                    "Start DeleteAllAccessProfiles sessionKey={0}",
                    sessionKey );
            }

            // The bulk delete goes straight to the socket with no confirmation step in the
            // gateway; the returned ResponseTypes is the only feedback.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAllAccessProfiles( sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAllAccessProfiles sessionKey={0}; response={1}",
                    sessionKey, response );
            }

            return response;
        }

        /// <summary>
        /// Get access profile and return it to client
        /// </summary>
        public AccessProfile GetAccessProfile(String sessionKey, Guid accessProfileGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAccessProfile sessionKey={0}; accessProfileGuid={1}",
                    sessionKey, accessProfileGuid );
            }

            // A single AccessProfile is returned; if the socket yields null, String.Format-style
            // formatting logs it as an empty value and the null is handed back to the caller
            // unchanged.
            AccessProfile response = GetUserDBConnection( sessionKey ).UserDBSocket.GetAccessProfile( accessProfileGuid );

            if (m_Logger.IsInfoEnabled)
            {
                // The response is logged through the profile's ToString rather than as a count,
                // because this lookup returns one object and not a list.
                m_Logger.InfoFormat(
                    "End GetAccessProfile sessionKey={0}; accessProfileGuid={1}; response={2}",
                    sessionKey, accessProfileGuid, response );
            }

            return response;
        }

        /// <summary>
        /// Get all access profiles from the database and return to client
        /// </summary>
        public List<AccessProfile> GetAllAccessProfiles(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAllAccessProfiles sessionKey={0}",
                    sessionKey );
            }

            // The complete set of access profiles comes back in one list; the gateway does no
            // paging.
            List<AccessProfile> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllAccessProfiles();

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAllAccessProfiles sessionKey={0}; responseCount={1}",
                    sessionKey, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Get modified access profiles from the database and return to client
        /// </summary>
        public List<AccessProfile> GetModifiedAccessProfiles(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // This uses the same timestamp format as the other GetModified methods, so entries
                // for different entity types can be compared directly in the log.
                m_Logger.InfoFormat(
                    "Start GetModifiedAccessProfiles sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
                    sessionKey, timestamp );
            }

            // This is the incremental counterpart of GetAllAccessProfiles: the caller supplies the
            // cut-off time and the socket decides which profiles qualify.
            List<AccessProfile> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetModifiedAccessProfiles( timestamp );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetModifiedAccessProfiles sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
                    sessionKey, timestamp, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Assigne access profile to user
        /// </summary>
        public ResponseTypes AssignAccessProfileToUser(String sessionKey, UserAccessProfile userProfile)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The UserAccessProfile object carries the link between a user and an access
                // profile; the gateway passes it on without inspecting either side.
                m_Logger.InfoFormat(
                    "Start AssignAccessProfileToUser sessionKey={0}; userProfile={1}",
                    sessionKey, userProfile );
            }
            // Assignment is a write, so the session key is forwarded to the socket after the
            // userProfile object.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.AssignAccessProfileToUser( userProfile, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End AssignAccessProfileToUser sessionKey={0}; userProfile={1}; response={2}",
                    sessionKey, userProfile, response );
            }

            return response;
        }

        /// <summary>
        /// Get all user profiles asignd to access profile
        /// </summary>
        public List<UserAccessProfile> GetAllUsersAssignedToAccessProfile(String sessionKey, Guid accessProfileGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAllUsersAssignedToAccessProfile sessionKey={0}; accessProfileGuid={1}",
                    sessionKey, accessProfileGuid );
            }

            // This reads the relation from the profile side: the GUID names an access profile, and
            // each returned UserAccessProfile is one assignment of it to a user.
            List<UserAccessProfile> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllUsersAssignedToAccessProfile( accessProfileGuid );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAllUsersAssignedToAccessProfile sessionKey={0}; accessProfileGuid={1}; responseCount={2}",
                    sessionKey, accessProfileGuid, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Get all access profiles assigned to user
        /// </summary>
        public List<UserAccessProfile> GetAllAccessProfilesAssignedToUser(String sessionKey, Guid userGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAllAccessProfilesAssignedToUser sessionKey={0}; userGuid={1}",
                    sessionKey, userGuid );
            }

            // This mirrors GetAllUsersAssignedToAccessProfile from the user side: the GUID names a
            // user, and the list holds that user's profile assignments.
            List<UserAccessProfile> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllAccessProfilesAssignedToUser( userGuid );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAllAccessProfilesAssignedToUser sessionKey={0}; userGuid={1}; responseCount={2}",
                    sessionKey, userGuid, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Get all user to access profile assignments
        /// </summary>
        public List<UserAccessProfile> GetAllUserAccessProfileRelations(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAllUserAccessProfileRelations sessionKey={0}",
                    sessionKey );
            }

            // Every user-to-profile relation is returned regardless of user or profile, so the
            // count logged below is the total number of assignments.
            List<UserAccessProfile> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllUserAccessProfileRelations();

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAllUserAccessProfileRelations sessionKey={0}; responseCount={1}",
                    sessionKey, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Get modified user to access profile assignments
        /// </summary>
        public List<UserAccessProfile> GetModifiedUserAccessProfileRelations(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetModifiedUserAccessProfileRelations sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
                    sessionKey, timestamp );
            }

            // This is the incremental read of assignments, complementing
            // GetAllUserAccessProfileRelations; the socket decides which rows count as changed
            // after the timestamp.
            List<UserAccessProfile> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetModifiedUserAccessProfileRelations( timestamp );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetModifiedUserAccessProfileRelations sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
                    sessionKey, timestamp, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Remove access profile assigment from user
        /// </summary>
        public ResponseTypes RemoveAccessProfileFromUser(String sessionKey, UserAccessProfile userProfile)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start RemoveAccessProfileFromUser sessionKey={0}; userProfile={1}",
                    sessionKey, userProfile );
            }

            // Removal takes the same UserAccessProfile object as AssignAccessProfileToUser rather
            // than a pair of GUIDs, and it forwards the session key because it is a write.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.RemoveAccessProfileFromUser( userProfile, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End RemoveAccessProfileFromUser sessionKey={0}; userProfile={1}; response={2}",
                    sessionKey, userProfile, response );
            }

            return response;
        }

        /// <summary>
        /// Delete all user to access profile assignments
        /// </summary>
        public ResponseTypes DeleteAllUserToAccessProfileAssignments(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start DeleteAllUserToAccessProfileAssignments sessionKey={0}",
                    sessionKey );
            }

            // Only the session key is sent, and every assignment is cleared in one socket call;
            // deleting the profiles themselves is a separate call, DeleteAllAccessProfiles.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAllUserToAccessProfileAssignments( sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAllUserToAccessProfileAssignments sessionKey={0}; response={1}",
                    sessionKey, response );
            }

            return response;
        }

        #endregion

        #region AllowedOperations

        /// <summary>
        /// Add allowed operation to the database
        /// </summary>
        public ResponseTypes AddAllowedOperations(String sessionKey, AllowedOperation allowedOperation)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The method name is plural, but a single AllowedOperation is passed in and logged
                // through its ToString.
                m_Logger.InfoFormat(
                    "Start AddAllowedOperations sessionKey={0}; allowedOperation={1}",
                    sessionKey, allowedOperation );
            }

            // This is a write path: the session key is forwarded after the operation object, as
            // with the access-profile writes.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.AddAllowedOperations( allowedOperation, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End AddAllowedOperations sessionKey={0}; allowedOperation={1}; response={2}",
                    sessionKey, allowedOperation, response );
            }

            return response;
        }

        /// <summary>
        /// Modify allowed operation in the database
        /// </summary>
        public ResponseTypes ModifyAllowedOperations(String sessionKey, AllowedOperation allowedOperation)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start ModifyAllowedOperations sessionKey={0}; allowedOperation={1}",
                    sessionKey, allowedOperation );
            }

            // Modify follows the same forward-and-return path as Add; the gateway itself does no
            // validation of the changed operation.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.ModifyAllowedOperations( allowedOperation, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End ModifyAllowedOperations sessionKey={0}; allowedOperation={1}; response={2}",
                    sessionKey, allowedOperation, response );
            }

            return response;
        }

        /// <summary>
        /// Get allowed operation by guid
        /// </summary>
        public AllowedOperation GetAllowedOperations(String sessionKey, Guid permissionsGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The identifying parameter is named permissionsGuid, and it is the only key used
                // to select the single allowed operation.
                m_Logger.InfoFormat(
                    "Start GetAllowedOperations sessionKey={0}; permissionsGuid={1}",
                    sessionKey, permissionsGuid );
            }

            // A single AllowedOperation comes back, not a list.
            AllowedOperation response = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllowedOperations( permissionsGuid );

            if (m_Logger.IsInfoEnabled)
            {
                // The end entry labels the value responseCount, but the placeholder receives the
                // AllowedOperation object itself, so its ToString output is what gets logged.
                m_Logger.InfoFormat(
                    "End GetAllowedOperations sessionKey={0}; permissionsGuid={1}; responseCount={2}",
                    sessionKey, permissionsGuid, response );
            }

            return response;
        }

        /// <summary>
        /// Get all allowed operations as a list from the database
        /// </summary>
        public List<AllowedOperation> GetAllAllowedOperations(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAllAllowedOperations sessionKey={0}",
                    sessionKey );
            }

            // This is a full read of all allowed operations; the session key only selects the
            // connection.
            List<AllowedOperation> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllAllowedOperations();

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAllAllowedOperations sessionKey={0}; responseCount={1}",
                    sessionKey, list.Count );
            }

            return list;
        }
        
        /// <summary>
        /// Get modified allowed operations as a list from the database
        /// </summary>
        public List<AllowedOperation> GetModifiedAllowedOperations(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetModifiedAllowedOperations sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
                    sessionKey, timestamp );
            }

            // This timestamp-based incremental read follows the same pattern as the other
            // GetModified methods, with the timestamp forwarded unconverted.
            List<AllowedOperation> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetModifiedAllowedOperations( timestamp );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetModifiedAllowedOperations sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
                    sessionKey, timestamp, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Delete allowed operation from the database
        /// </summary>
        public ResponseTypes DeleteAllowedOperations(String sessionKey, Guid permissionsGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start DeleteAllowedOperations sessionKey={0}; permissionsGuid={1}",
                    sessionKey, permissionsGuid );
            }

            // Deletion is by permissionsGuid, and because it is a write, the session key is
            // forwarded after it.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAllowedOperations( permissionsGuid, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAllowedOperations sessionKey={0}; permissionsGuid={1}; response={2}",
                    sessionKey, permissionsGuid, response );
            }

            return response;
        }

        /// <summary>
        /// Delete all allowed operations from the database
        /// </summary>
        public ResponseTypes DeleteAllAllowedOperations(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start DeleteAllAllowedOperations sessionKey={0}",
                    sessionKey );
            }

            // All allowed operations are removed in a single socket call; the caller learns the
            // outcome only from the returned ResponseTypes.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAllAllowedOperations( sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAllAllowedOperations sessionKey={0}; response={1}",
                    sessionKey, response );
            }

            return response;
        }

        #endregion

        #region AreaTimeModel, AreaTimeModelArea Methods
        /// <summary>
        /// Add area time model to the database
        /// </summary>
        public ResponseTypes AddAreaTimeModel(String sessionKey, AreaTimeModel areaTimeModel)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // AreaTimeModel objects are logged through their ToString, like the other entity
                // writes in this file.
                m_Logger.InfoFormat(
                    "Start AddAreaTimeModel sessionKey={0}; areaTimeModel={1}",
                    sessionKey, areaTimeModel );
            }

            // This write path forwards the session key after the model, matching AddAccessProfile
            // and AddAllowedOperations.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.AddAreaTimeModel( areaTimeModel, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End AddAreaTimeModel sessionKey={0}; areaTimeModel={1}; response={2}",
                    sessionKey, areaTimeModel, response );
            }

            return response;
        }

        /// <summary>
        /// Modify area time model in the database
        /// </summary>
        public ResponseTypes ModifyAreaTimeModel(String sessionKey, AreaTimeModel areaTimeModel)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start ModifyAreaTimeModel sessionKey={0}; areaTimeModel={1}",
                    sessionKey, areaTimeModel );
            }

            // Modify uses the same forward-and-return path as AddAreaTimeModel, with no local
            // checks before the socket call.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.ModifyAreaTimeModel( areaTimeModel, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End ModifyAreaTimeModel sessionKey={0}; areaTimeModel={1}; response={2}",
                    sessionKey, areaTimeModel, response );
            }

            return response;
        }

        /// <summary>
        /// Get area time model from the database
        /// </summary>
        public AreaTimeModel GetAreaTimeModel(String sessionKey, Guid areaTimeModelGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}",
                    sessionKey, areaTimeModelGuid );
            }

            // This is a single lookup by GUID; the returned model, or null, passes straight
            // through to the caller.
            AreaTimeModel response = GetUserDBConnection( sessionKey ).UserDBSocket.GetAreaTimeModel( areaTimeModelGuid );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}; response={2}",
                    sessionKey, areaTimeModelGuid, response );
            }

            return response;
        }

        /// <summary>
        /// Get all area time models from the database
        /// </summary>
        public List<AreaTimeModel> GetAllAreaTimeModels(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAllAreaTimeModels sessionKey={0}",
                    sessionKey );
            }

            // This returns the full list of area time models, and the count logged below is the
            // list length.
            List<AreaTimeModel> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllAreaTimeModels();

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAllAreaTimeModels sessionKey={0}; responseCount={1}",
                    sessionKey, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Get modified area time models from the database
        /// </summary>
        public List<AreaTimeModel> GetModifiedAreaTimeModels(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetModifiedAreaTimeModels sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
                    sessionKey, timestamp );
            }

            // This is the incremental read for area time models; the timestamp goes to the socket
            // exactly as the caller supplied it.
            List<AreaTimeModel> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetModifiedAreaTimeModels( timestamp );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetModifiedAreaTimeModels sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
                    sessionKey, timestamp, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Delete area time model from the database
        /// </summary>
        public ResponseTypes DeleteAreaTimeModel(String sessionKey, Guid areaTimeModelGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start DeleteAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}",
                    sessionKey, areaTimeModelGuid );
            }

            // Deletion is by GUID, with the session key forwarded as for every write.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAreaTimeModel( areaTimeModelGuid, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}; response={2}",
                    sessionKey, areaTimeModelGuid, response );
            }

            return response;
        }

        /// <summary>
        /// Delete all area time models from database
        /// </summary>
        public ResponseTypes DeleteAllAreaTimeModels(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start DeleteAllAreaTimeModels sessionKey={0}",
                    sessionKey );
            }

            // All area time models are deleted in one socket call; the area-to-model links have
            // their own bulk delete, DeleteAllAreaToAreaTimeModelAssignments.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAllAreaTimeModels( sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAllAreaTimeModels sessionKey={0}; response={1}",
                    sessionKey, response );
            }

            return response;
        }

        /// <summary>
        /// Assign area to area time model
        /// </summary>
        public ResponseTypes AssignAreaToAreaTimeModel(String sessionKey, AreaTimeModelArea areaTimeModelArea)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start AssignAreaToAreaTimeModel sessionKey={0}; areaTimeModelArea={1}",
                    sessionKey, areaTimeModelArea );
            }

            // The AreaTimeModelArea object links an area with an area time model and is forwarded
            // whole, followed by the session key.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.AssignAreaToAreaTimeModel( areaTimeModelArea, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End AssignAreaToAreaTimeModel sessionKey={0}; areaTimeModelArea={1}; response={2}",
                    sessionKey, areaTimeModelArea, response );
            }

            return response;
        }

        /// <summary>
        /// Get all areas which are assigned to area time model
        /// </summary>
        public List<AreaTimeModelArea> GetAreasAssignedToAreaTimeModel(String sessionKey, Guid areaTimeModelGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAreasAssignedToAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}",
                    sessionKey, areaTimeModelGuid );
            }

            // This reads from the model side: the GUID names an area time model, and each returned
            // entry links it to one area.
            List<AreaTimeModelArea> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAreasAssignedToAreaTimeModel( areaTimeModelGuid );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAreasAssignedToAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}; responseCount={2}",
                    sessionKey, areaTimeModelGuid, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Get all area time models which are assigned to area
        /// </summary>
        public List<AreaTimeModelArea> GetAreaTimeModelsAssignedToArea(String sessionKey, String areaSiid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // Areas are keyed by the string areaSiid rather than a GUID, making this the only
                // lookup in this file whose identifier, besides the session key, is a string.
                m_Logger.InfoFormat(
                    "Start GetAreaTimeModelsAssignedToArea sessionKey={0}; areaSiid={1}",
                    sessionKey, areaSiid );
            }

            // This mirrors GetAreasAssignedToAreaTimeModel from the area side; the string is
            // forwarded unchanged, with no trimming or emptiness check in the gateway.
            List<AreaTimeModelArea> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAreaTimeModelsAssignedToArea( areaSiid );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAreaTimeModelsAssignedToArea sessionKey={0}; areaSiid={1}; responseCount={2}",
                    sessionKey, areaSiid, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Get all area to area time model assignments
        /// </summary>
        public List<AreaTimeModelArea> GetAllAreaToAreaTimeModelAssignments(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetAllAreaToAreaTimeModelAssignments sessionKey={0}",
                    sessionKey );
            }

            // Every area-to-model link is returned in one list, so the logged count is the total
            // number of assignments.
            List<AreaTimeModelArea> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetAllAreaToAreaTimeModelAssignments();

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetAllAreaToAreaTimeModelAssignments sessionKey={0}; responseCount={1}",
                    sessionKey, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Get modified area to area time model assignments
        /// </summary>
        public List<AreaTimeModelArea> GetModifiedAreaToAreaTimeModelAssignments(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start GetModifiedAreaToAreaTimeModelAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
                    sessionKey, timestamp );
            }

            // This is the incremental read of area assignments changed after the timestamp,
            // complementing GetAllAreaToAreaTimeModelAssignments.
            List<AreaTimeModelArea> list = GetUserDBConnection( sessionKey ).UserDBSocket.GetModifiedAreaToAreaTimeModelAssignments( timestamp );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End GetModifiedAreaToAreaTimeModelAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
                    sessionKey, timestamp, list.Count );
            }

            return list;
        }

        /// <summary>
        /// Delete area to area time model assignment
        /// </summary>
        public ResponseTypes DeleteAreaToAreaTimeModelAssignment(String sessionKey, AreaTimeModelArea areaTimeModelArea)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start DeleteAreaToAreaTimeModelAssignment sessionKey={0}; areaTimeModelArea={1}",
                    sessionKey, areaTimeModelArea );
            }

            // One assignment is removed, identified by the whole AreaTimeModelArea object, in the
            // same way RemoveAccessProfileFromUser handles user-profile links.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAreaToAreaTimeModelAssignment( areaTimeModelArea, sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAreaToAreaTimeModelAssignment sessionKey={0}; areaTimeModelArea={1}; response={2}",
                    sessionKey, areaTimeModelArea, response );
            }

            return response;
        }

        /// <summary>
        /// Delete all area to area time model assignments
        /// </summary>
        public ResponseTypes DeleteAllAreaToAreaTimeModelAssignments(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "Start DeleteAllAreaToAreaTimeModelAssignments sessionKey={0}",
                    sessionKey );
            }

            // Every area-to-model link is deleted in one call, with the session key forwarded as
            // with all writes.
            ResponseTypes response = GetUserDBConnection( sessionKey ).UserDBSocket.DeleteAllAreaToAreaTimeModelAssignments( sessionKey );

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat(
                    "End DeleteAllAreaToAreaTimeModelAssignments sessionKey={0}; response={1}",
                    sessionKey, response );
            }

            // The ResponseTypes value is returned unchanged, so any failure code from the socket
            // reaches the caller as is.
            return response;
        }
        #endregion

    }
}
