/*
 * Exposes per-session operations on day models, day-to-time-model assignments, smartkey tags,
 * keyswitch device users, area blocking time models and smartkey devices as public methods of the
 * CommManager gateway. Every public method follows one pattern: optionally log a Start line,
 * resolve the connection for the session key with GetUserDBConnection, make exactly one call on
 * that connection's UserDBSocket, optionally log an End line, and return the socket's result
 * unchanged. No state is kept here; the methods share only the m_Logger field and the
 * MaskSessionKeyForLog helper, which every log line goes through so no full session key is logged.
 * Writing calls forward the session key to the socket, while reading calls pass only a guid, tag
 * number or timestamp.
 */
using Ixdalin.MAP.Communication.Common;
using log4net;
using log4net.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.MAP.Communication.Gateway
{
    public partial class CommManager : MarshalByRefObject, IConnection
    {
        /// <summary>
        /// Turns a session key into a short form for log lines so that the whole key never reaches
        /// the log; used for every sessionKey argument in this file's Start and End messages.
        /// </summary>
        private static string MaskSessionKeyForLog(String sessionKey)
        {
            // A null, empty or at most four-character key yields a fixed mask with no characters
            // of the key. Without the length check, a key of exactly four characters would be
            // shown in full, and a shorter one would make Substring throw.
            if (String.IsNullOrEmpty(sessionKey) || sessionKey.Length <= 4)
            {
                return "****";
            }
            // Keeps the first four characters and appends four asterisks, whatever the key's
            // length. A ten-character key "abcdefghij" is logged as "abcd****", so keys that share
            // a prefix look the same in the log.
            return sessionKey.Substring(0, 4) + "****";
        }

        /// <summary>
        /// Removes every day-to-time-model assignment reachable through the caller's session by
        /// forwarding to the socket call of the same name, which also receives the session key. The
        /// ResponseTypes value comes straight from the socket and is only logged here, not checked.
        /// </summary>
        public ResponseTypes DeleteAllDayToTimeModelAssignments(String sessionKey)
        {
            // The guard avoids building the masked key and formatting arguments when info logging
            // is off. InfoFormat would skip the output anyway, but its arguments are evaluated
            // before the call.
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllDayToTimeModelAssignments sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            // GetUserDBConnection picks the connection for this session, and the socket call does
            // the work. There is no try/catch, so an exception from either propagates to the
            // caller and the End line below is not written.
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllDayToTimeModelAssignments(sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                // Written only after the socket call has returned, so a Start line with no
                // matching End line in the log marks a call that threw.
                m_Logger.InfoFormat("End DeleteAllDayToTimeModelAssignments sessionKey={0}; response={1}", MaskSessionKeyForLog(sessionKey), retVal);
            }
            return retVal;
        }

        #region Day-Model-related methods

        /// <summary>
        /// Adds a day model through the session's socket. The gateway takes (sessionKey, dayModel),
        /// but the socket method takes the same values in the opposite order, (dayModel,
        /// sessionKey).
        /// </summary>
        public ResponseTypes AddDayModel(String sessionKey, DayModel dayModel)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The day model is inserted into the message through composite formatting, so what
                // appears in the log is whatever that type's ToString produces.
                m_Logger.InfoFormat("Start AddDayModel sessionKey={0}; dayModel={1}", MaskSessionKeyForLog(sessionKey), dayModel);
            }
            // The socket's ResponseTypes result is returned unchanged; this layer doesn't retry or
            // translate it.
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.AddDayModel(dayModel, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddDayModel sessionKey={0}; dayModel={1}; response={2}", MaskSessionKeyForLog(sessionKey), dayModel, retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Updates an existing day model, using the same argument swap as AddDayModel: the socket
        /// receives (dayModel, sessionKey).
        /// </summary>
        public ResponseTypes ModifyDayModel(String sessionKey, DayModel dayModel)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ModifyDayModel sessionKey={0}; dayModel={1}", MaskSessionKeyForLog(sessionKey), dayModel);
            }
            // The session key goes to the socket along with the model, as in every writing call in
            // this file.
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.ModifyDayModel(dayModel, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifyDayModel sessionKey={0}; dayModel={1}; response={2}", MaskSessionKeyForLog(sessionKey), dayModel, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Looks up a single day model by its guid. The session key is used only to pick the
        /// connection and is not passed to the socket call.
        /// </summary>
        public DayModel GetDayModel(String sessionKey, Guid dayModelGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetDayModel sessionKey={0}; dayModelGuid={1}", MaskSessionKeyForLog(sessionKey), dayModelGuid);
            }
            // Whatever the socket returns, including no model, is passed back as is; this method
            // adds no not-found handling.
            DayModel retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetDayModel(dayModelGuid);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetDayModel sessionKey={0}; dayModelGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), dayModelGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Returns every day model visible through the session's connection; only the session key
        /// is needed to select the connection.
        /// </summary>
        public List<DayModel> GetAllDayModels(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllDayModels sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            List<DayModel> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetAllDayModels();
            if (m_Logger.IsInfoEnabled)
            {
                // The End line logs only the list's Count, not its items. Because Count is read
                // only inside the guard, the returned list needs to be non-null for this line to
                // run once info logging is on.
                m_Logger.InfoFormat("End GetAllDayModels sessionKey={0}; responseCount={1}", MaskSessionKeyForLog(sessionKey), retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Fetches day models according to the given timestamp. The DateTime is forwarded
        /// untouched, so its Kind and any time zone handling are left to the socket.
        /// </summary>
        public List<DayModel> GetModifiedDayModels(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The custom format drops milliseconds and the DateTimeKind, so a timestamp of
                // 14:05:09.750 appears as 14:05:09 in the log even though the full value is sent
                // to the socket.
                m_Logger.InfoFormat("Start GetModifiedDayModels sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", MaskSessionKeyForLog(sessionKey), timestamp);
            }
            List<DayModel> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedDayModels(timestamp);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedDayModels sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", MaskSessionKeyForLog(sessionKey), timestamp, retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes one day model by guid; the socket also receives the session key, with the guid
        /// first and the key second.
        /// </summary>
        public ResponseTypes DeleteDayModel(String sessionKey, Guid dayModelGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteDayModel sessionKey={0}; dayModelGuid={1}", MaskSessionKeyForLog(sessionKey), dayModelGuid);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteDayModel(dayModelGuid, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteDayModel sessionKey={0}; dayModelGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), dayModelGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes all day models through the session's connection, passing only the session key to
        /// the socket.
        /// </summary>
        public ResponseTypes DeleteAllDayModels(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllDayModels sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllDayModels(sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllDayModels sessionKey={0}; response={1}", MaskSessionKeyForLog(sessionKey), retVal);
            }
            return retVal;
        }
        #endregion Day-Model-related methods

        #region SmartkeyTag-related methods

        /// <summary>
        /// Adds a smartkey tag record for a user through the socket, passing (smartkeyTag,
        /// sessionKey) in that order.
        /// </summary>
        public ResponseTypes AddSmartkeyTag(String sessionKey, UserSmartkeyTag smartkeyTag)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The tag object is logged via its ToString, both here and in the End line, so
                // whatever it renders is written twice per call.
                m_Logger.InfoFormat("Start AddSmartkeyTag sessionKey={0}; smartkeyTag={1}", MaskSessionKeyForLog(sessionKey), smartkeyTag);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.AddSmartkeyTag(smartkeyTag, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddSmartkeyTag sessionKey={0}; smartkeyTag={1}; response={2}", MaskSessionKeyForLog(sessionKey), smartkeyTag, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Updates a smartkey tag; it mirrors AddSmartkeyTag apart from the socket method called.
        /// </summary>
        public ResponseTypes ModifySmartkeyTag(String sessionKey, UserSmartkeyTag smartkeyTag)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ModifySmartkeyTag sessionKey={0}; smartkeyTag={1}", MaskSessionKeyForLog(sessionKey), smartkeyTag);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.ModifySmartkeyTag(smartkeyTag, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifySmartkeyTag sessionKey={0}; smartkeyTag={1}; response={2}", MaskSessionKeyForLog(sessionKey), smartkeyTag, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Lists the smartkey tags held by one user, identified by userGuid. The session key only
        /// selects the connection.
        /// </summary>
        public List<UserSmartkeyTag> GetSmartkeyTagsForUser(String sessionKey, Guid userGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetSmartkeyTagsForUser sessionKey={0}; userGuid={1}", MaskSessionKeyForLog(sessionKey), userGuid);
            }
            List<UserSmartkeyTag> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetSmartkeyTagsForUser(userGuid);
            if (m_Logger.IsInfoEnabled)
            {
                // As with the other list reads, only the count is logged, and it is read from the
                // returned list.
                m_Logger.InfoFormat("End GetSmartkeyTagsForUser sessionKey={0}; userGuid={1}; responseCount={2}", MaskSessionKeyForLog(sessionKey), userGuid, retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Looks up the user record for a tag by its tag number string, which is forwarded as
        /// given; the result type is UserSmartkeyTag, the same one the tag lists use.
        /// </summary>
        public UserSmartkeyTag GetUserForSmartkeyTag(String sessionKey, String smarkeyTagNumber)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The tag number is logged verbatim, unlike the session key, which is masked.
                m_Logger.InfoFormat("Start GetUserForSmartkeyTag sessionKey={0}; smarkeyTagNumber={1}", MaskSessionKeyForLog(sessionKey), smarkeyTagNumber);
            }
            UserSmartkeyTag retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetUserForSmartkeyTag(smarkeyTagNumber);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetUserForSmartkeyTag sessionKey={0}; smarkeyTagNumber={1}; response={2}", MaskSessionKeyForLog(sessionKey), smarkeyTagNumber, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Returns all tag-to-user records through the session's connection; no filter argument is
        /// passed to the socket.
        /// </summary>
        public List<UserSmartkeyTag> GetAllSmartkeyTagsAndUsers(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllSmartkeyTagsAndUsers sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            List<UserSmartkeyTag> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetAllSmartkeyTagsAndUsers();
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAllSmartkeyTagsAndUsers sessionKey={0}; responseCount={1}", MaskSessionKeyForLog(sessionKey), retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Fetches tag-to-user records by timestamp; the DateTime is handed to the socket
        /// unchanged, and only its second-resolution form is logged.
        /// </summary>
        public List<UserSmartkeyTag> GetModifiedSmartkeyTagsAndUsers(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetModifiedSmartkeyTagsAndUsers sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", MaskSessionKeyForLog(sessionKey), timestamp);
            }
            List<UserSmartkeyTag> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedSmartkeyTagsAndUsers(timestamp);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedSmartkeyTagsAndUsers sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", MaskSessionKeyForLog(sessionKey), timestamp, retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes a smartkey tag identified only by its guid. Compare DeleteSmartkeyTagFromUser,
        /// which sends the whole UserSmartkeyTag object instead.
        /// </summary>
        public ResponseTypes DeleteSmartkeyTag(String sessionKey, Guid smartkeyTagGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteSmartkeyTag sessionKey={0}; smartkeyTagGuid={1}", MaskSessionKeyForLog(sessionKey), smartkeyTagGuid);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteSmartkeyTag(smartkeyTagGuid, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteSmartkeyTag sessionKey={0}; smartkeyTagGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), smartkeyTagGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Removes a tag from a user by handing the full UserSmartkeyTag to the socket, so the
        /// fields the socket reads from that object decide which record is affected.
        /// </summary>
        public ResponseTypes DeleteSmartkeyTagFromUser(String sessionKey, UserSmartkeyTag smartkeyTag)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteSmartkeyTagFromUser sessionKey={0}; smartkeyTag={1}", MaskSessionKeyForLog(sessionKey), smartkeyTag);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteSmartkeyTagFromUser(smartkeyTag, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteSmartkeyTagFromUser sessionKey={0}; smartkeyTag={1}; response={2}", MaskSessionKeyForLog(sessionKey), smartkeyTag, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Removes every smartkey tag of the user given by userGuid; the socket receives (userGuid,
        /// sessionKey).
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyTagsFromUser(String sessionKey, Guid userGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllSmartkeyTagsFromUser sessionKey={0}; userGuid={1}", MaskSessionKeyForLog(sessionKey), userGuid);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllSmartkeyTagsFromUser(userGuid, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllSmartkeyTagsFromUser sessionKey={0}; userGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), userGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes all smartkey tags through the session's connection; only the session key is
        /// forwarded.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyTags(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllSmartkeyTags sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllSmartkeyTags(sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllSmartkeyTags sessionKey={0}; response={1}", MaskSessionKeyForLog(sessionKey), retVal);
            }
            return retVal;
        }
        #endregion SmartkeyTag-related methods

        #region Keyswitch-related methods

        /// <summary>
        /// The gateway calls this a keyswitch device, but it forwards to AddKeyswitchDeviceUser
        /// with a KeyswitchDeviceUser object, so "device" in these method names maps to "device
        /// user" on the socket.
        /// </summary>
        public ResponseTypes AddKeyswitchDevice(String sessionKey, KeyswitchDeviceUser ksdUser)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The object is logged through its ToString under the label ksdUser.
                m_Logger.InfoFormat("Start AddKeyswitchDevice sessionKey={0}; ksdUser={1}", MaskSessionKeyForLog(sessionKey), ksdUser);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.AddKeyswitchDeviceUser(ksdUser, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddKeyswitchDevice sessionKey={0}; ksdUser={1}; response={2}", MaskSessionKeyForLog(sessionKey), ksdUser, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Forwards to ModifyKeyswitchDeviceUser with the object first and the session key second.
        /// </summary>
        public ResponseTypes ModifyKeyswitchDevice(String sessionKey, KeyswitchDeviceUser ksdUser)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // This method's log lines label the object "KeyswitchDeviceUser" rather than
                // "ksdUser" as in AddKeyswitchDevice, which matters when searching the log for
                // both.
                m_Logger.InfoFormat("Start ModifyKeyswitchDevice sessionKey={0}; KeyswitchDeviceUser={1}", MaskSessionKeyForLog(sessionKey), ksdUser);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.ModifyKeyswitchDeviceUser(ksdUser, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifyKeyswitchDevice sessionKey={0}; KeyswitchDeviceUser={1}; response={2}", MaskSessionKeyForLog(sessionKey), ksdUser, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Fetches one keyswitch device user by guid via GetKeyswitchDeviceUser; the session key is
        /// not forwarded.
        /// </summary>
        public KeyswitchDeviceUser GetKeyswitchDevice(String sessionKey, Guid ksdUserGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetKeyswitchDevice sessionKey={0}; ksdUserGuid={1}", MaskSessionKeyForLog(sessionKey), ksdUserGuid);
            }
            KeyswitchDeviceUser retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetKeyswitchDeviceUser(ksdUserGuid);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetKeyswitchDevice sessionKey={0}; ksdUserGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), ksdUserGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Lists all keyswitch device users via GetAllKeyswitchDeviceUsers, logging only how many
        /// came back.
        /// </summary>
        public List<KeyswitchDeviceUser> GetAllKeyswitchDevices(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllKeyswitchDevices sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            List<KeyswitchDeviceUser> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetAllKeyswitchDeviceUsers();
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAllKeyswitchDevices sessionKey={0}; responseCount={1}", MaskSessionKeyForLog(sessionKey), retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Fetches keyswitch device users by timestamp via GetModifiedKeyswitchDeviceUsers; the
        /// DateTime is passed through unchanged.
        /// </summary>
        public List<KeyswitchDeviceUser> GetModifiedKeyswitchDevices(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetModifiedKeyswitchDevices sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", MaskSessionKeyForLog(sessionKey), timestamp);
            }
            List<KeyswitchDeviceUser> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedKeyswitchDeviceUsers(timestamp);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedKeyswitchDevices sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", MaskSessionKeyForLog(sessionKey), timestamp, retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes one keyswitch device user by guid via DeleteKeyswitchDeviceUser, passing the
        /// session key as the second argument.
        /// </summary>
        public ResponseTypes DeleteKeyswitchDevice(String sessionKey, Guid ksdUserGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteKeyswitchDevice sessionKey={0}; ksdUserGuid={1}", MaskSessionKeyForLog(sessionKey), ksdUserGuid);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteKeyswitchDeviceUser(ksdUserGuid, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteKeyswitchDevice sessionKey={0}; ksdUserGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), ksdUserGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes all keyswitch device users via DeleteAllKeyswitchDeviceUsers with only the
        /// session key.
        /// </summary>
        public ResponseTypes DeleteAllKeyswitchDevices(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllKeyswitchDevices sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllKeyswitchDeviceUsers(sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllKeyswitchDevices sessionKey={0}; response={1}", MaskSessionKeyForLog(sessionKey), retVal);
            }
            return retVal;
        }
        #endregion Keyswitch-related methods

        #region BlockingTimeModelArea-related methods

        /// <summary>
        /// Links a blocking time model to an area by forwarding the AreaBlockingTimeModel object
        /// and the session key, in that order.
        /// </summary>
        public ResponseTypes AddBlockingTimeModelToArea(String sessionKey, AreaBlockingTimeModel abt)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start AddBlockingTimeModelToArea sessionKey={0}; abt={1}", MaskSessionKeyForLog(sessionKey), abt);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.AddBlockingTimeModelToArea(abt, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddBlockingTimeModelToArea sessionKey={0}; abt={1}; response={2}", MaskSessionKeyForLog(sessionKey), abt, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Updates an area's blocking time model record, mirroring the add call apart from the
        /// socket method.
        /// </summary>
        public ResponseTypes ModifyBlockingTimeModelToArea(String sessionKey, AreaBlockingTimeModel abt)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ModifyBlockingTimeModelToArea sessionKey={0}; abt={1}", MaskSessionKeyForLog(sessionKey), abt);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.ModifyBlockingTimeModelToArea(abt, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifyBlockingTimeModelToArea sessionKey={0}; abt={1}; response={2}", MaskSessionKeyForLog(sessionKey), abt, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Fetches one area blocking time model record by its own guid, abtGuid, and not by an area
        /// guid.
        /// </summary>
        public AreaBlockingTimeModel GetBlockingTimeModelForArea(String sessionKey, Guid abtGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetBlockingTimeModelForArea sessionKey={0}; abtGuid={1}", MaskSessionKeyForLog(sessionKey), abtGuid);
            }
            AreaBlockingTimeModel retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetBlockingTimeModelForArea(abtGuid);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetBlockingTimeModelForArea sessionKey={0}; abtGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), abtGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// The gateway name says GetAllBlockingTimeModels, but the socket method it calls is
        /// GetAllBlockingTimeModelForArea; both return the same list type.
        /// </summary>
        public List<AreaBlockingTimeModel> GetAllBlockingTimeModels(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllBlockingTimeModels sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            // No argument is sent, so the list contains whatever the socket returns for this
            // connection.
            List<AreaBlockingTimeModel> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetAllBlockingTimeModelForArea();
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAllBlockingTimeModels sessionKey={0}; responseCount={1}", MaskSessionKeyForLog(sessionKey), retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Fetches area blocking time models by timestamp; the timestamp is forwarded as is.
        /// </summary>
        public List<AreaBlockingTimeModel> GetModifiedBlockingTimeModels(String sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetModifiedBlockingTimeModels sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", MaskSessionKeyForLog(sessionKey), timestamp);
            }
            List<AreaBlockingTimeModel> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedBlockingTimeModels(timestamp);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedBlockingTimeModels sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", MaskSessionKeyForLog(sessionKey), timestamp, retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes one area blocking time model record by guid; the session key goes along as the
        /// second argument.
        /// </summary>
        public ResponseTypes DeleteBlockingTimeModelFromArea(String sessionKey, Guid abtGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteBlockingTimeModelFromArea sessionKey={0}; abtGuid={1}", MaskSessionKeyForLog(sessionKey), abtGuid);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteBlockingTimeModelFromArea(abtGuid, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteBlockingTimeModelFromArea sessionKey={0}; abtGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), abtGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes all area blocking time model records through the session's connection.
        /// </summary>
        public ResponseTypes DeleteAllBlockingTimeModels(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllBlockingTimeModels sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllBlockingTimeModels(sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllBlockingTimeModels sessionKey={0}; response={1}", MaskSessionKeyForLog(sessionKey), retVal);
            }
            return retVal;
        }
        #endregion BlockingTimeModelArea-related methods

        #region Smartkey-related methods

        /// <summary>
        /// Adds a smartkey device through the socket, passing (smartkeyDevice, sessionKey).
        /// </summary>
        public ResponseTypes AddSmartkeyDevice(String sessionKey, SmartkeyDevice smartkeyDevice)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start AddSmartkeyDevice sessionKey={0}; smartkeyDevice={1}", MaskSessionKeyForLog(sessionKey), smartkeyDevice);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.AddSmartkeyDevice(smartkeyDevice, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddSmartkeyDevice sessionKey={0}; smartkeyDevice={1}; response={2}", MaskSessionKeyForLog(sessionKey), smartkeyDevice, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Updates a smartkey device; same flow as the add, with a different socket call.
        /// </summary>
        public ResponseTypes ModifySmartkeyDevice(String sessionKey, SmartkeyDevice smartkeyDevice)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ModifySmartkeyDevice sessionKey={0}; smartkeyDevice={1}", MaskSessionKeyForLog(sessionKey), smartkeyDevice);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.ModifySmartkeyDevice(smartkeyDevice, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifySmartkeyDevice sessionKey={0}; smartkeyDevice={1}; response={2}", MaskSessionKeyForLog(sessionKey), smartkeyDevice, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Fetches one smartkey device by guid; only the guid reaches the socket.
        /// </summary>
        public SmartkeyDevice GetSmartkeyDevice(String sessionKey, Guid smartkeyDeviceGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetSmartkeyDevice sessionKey={0}; smartkeyDeviceGuid={1}", MaskSessionKeyForLog(sessionKey), smartkeyDeviceGuid);
            }
            SmartkeyDevice retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetSmartkeyDevice(smartkeyDeviceGuid);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetSmartkeyDevice sessionKey={0}; smartkeyDeviceGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), smartkeyDeviceGuid, retVal);
            }
            return retVal;
        }
        /// <summary>
        /// Lists all smartkey devices and logs only their count.
        /// </summary>
        public List<SmartkeyDevice> GetAllSmartkeyDevices(String sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllSmartkeyDevices sessionKey={0}", MaskSessionKeyForLog(sessionKey));
            }
            List<SmartkeyDevice> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetAllSmartkeyDevices();
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAllSmartkeyDevices sessionKey={0}; responseCount={1}", MaskSessionKeyForLog(sessionKey), retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// The parameter is declared with the lowercase string keyword, which is the same type as
        /// String in the other signatures. Timestamp handling matches the other timestamp reads.
        /// </summary>
        public List<SmartkeyDevice> GetModifiedSmartkeyDevices(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetModifiedSmartkeyDevices sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", MaskSessionKeyForLog(sessionKey), timestamp);
            }
            List<SmartkeyDevice> retVal = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedSmartkeyDevices(timestamp);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedSmartkeyDevices sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", MaskSessionKeyForLog(sessionKey), timestamp, retVal.Count);
            }
            return retVal;
        }
        /// <summary>
        /// Deletes one smartkey device by guid, passing the guid and then the session key to the
        /// socket.
        /// </summary>
        public ResponseTypes DeleteSmartkeyDevice(String sessionKey, Guid smartkeyDeviceGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteSmartkeyDevice sessionKey={0}; smartkeyDeviceGuid={1}", MaskSessionKeyForLog(sessionKey), smartkeyDeviceGuid);
            }
            ResponseTypes retVal = GetUserDBConnection(sessionKey).UserDBSocket.DeleteSmartkeyDevice(smartkeyDeviceGuid, sessionKey);
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteSmartkeyDevice sessionKey={0}; smartkeyDeviceGuid={1}; response={2}", MaskSessionKeyForLog(sessionKey), smartkeyDeviceGuid, retVal);
            }
            return retVal;
        }
        #endregion Smartkey-related methods

    }
}
