/*
 * Exposes user-database operations on areas, languages, area action counts, block-lock user data,
 * smartkey time groups and bulk wipes, each as a thin pass-through to a per-session connection.
 * Every method follows the same three steps: it optionally logs a Start line, resolves the
 * connection from the session key through GetUserDBConnection and calls the same-named method on
 * its UserDBSocket, then optionally logs an End line and returns the socket's result unchanged. No
 * state is kept here between calls, and the connection is looked up again on each call. Because
 * the class derives from MarshalByRefObject, callers in another application domain reach these
 * methods through a remoting proxy rather than a copy of the object.
 */
using System;
using System.Collections.Generic;
using log4net;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Gateway
{
    public partial class CommManager : MarshalByRefObject, IConnection
    {
        #region UserDB

        /// <summary>
        /// Forwards a bulk delete of smartkey time groups for the session and returns the socket's
        /// ResponseTypes as is. It sits inside the UserDB region but outside the Area region,
        /// although it follows the same pattern as the methods below.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyTimeGroups(string sessionKey)
        {
            // Checking IsInfoEnabled first skips building the format arguments when Info logging
            // is off; only log output depends on this check, never the call itself.
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllSmartkeyTimeGroups sessionKey={0}", sessionKey);
            }

            // There is no try/catch, so any exception from the connection lookup or the socket
            // call reaches the caller. In that case the End line is never written, and a Start
            // line in the log with no matching End marks a call that threw.
            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllSmartkeyTimeGroups(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllSmartkeyTimeGroups sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }
        #region Area

        /// <summary>
        /// Adds one area. The public signature puts sessionKey first, but the socket method takes
        /// the entity first and sessionKey last. Keep that order when adding similar wrappers,
        /// because both are easy to swap by mistake whenever the entity is also a string.
        /// </summary>
        public ResponseTypes AddArea(string sessionKey, Area area)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The area is formatted through its ToString, so the log shows whatever that
                // override returns, or the type name if there is none. A null area formats as an
                // empty string and does not throw here.
                m_Logger.InfoFormat("Start AddArea sessionKey={0}; area={1}", sessionKey, area);
            }

            // Mutating calls pass sessionKey twice: once to pick the connection and once more as
            // an argument to the socket method itself.
            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.AddArea(area, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddArea sessionKey={0}; area={1}; response={2}", sessionKey, area, response);
            }
            return response;
        }

        /// <summary>
        /// Reads the full area list. Unlike the add and delete wrappers, read calls use sessionKey
        /// only to pick the connection and do not forward it to the socket method.
        /// </summary>
        public List<Area> GetAllAreas(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllAreas sessionKey={0}", sessionKey);
            }

            List<Area> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetAllAreas();

            if (m_Logger.IsInfoEnabled)
            {
                // The End log reads response.Count, so with Info logging on this relies on the
                // socket returning a non-null list. An empty list logs responseCount=0 and is
                // returned as is.
                m_Logger.InfoFormat("End GetAllAreas sessionKey={0}; responseCount={1}", sessionKey, response.Count);
            }
            return response;
        }

        /// <summary>
        /// Returns the areas the socket reports as modified relative to the given timestamp. The
        /// DateTime is handed over without any conversion, so its Kind (local, UTC or unspecified)
        /// reaches the socket unchanged.
        /// </summary>
        public List<Area> GetModifiedAreas(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                // The MM/dd/yyyy HH:mm:ss format drops fractions of a second and the time zone.
                // For example, 2:05:09.750 PM on the third of March logs as 03/03/yyyy 14:05:09
                // with the year filled in, so two calls that differ only in milliseconds log the
                // same timestamp.
                m_Logger.InfoFormat("Start GetModifiedAreas sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);
            }

            List<Area> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedAreas(timestamp);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedAreas sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);
            }
            return response;
        }

        /// <summary>
        /// Deletes one area chosen by its Guid. The Guid is logged in the default hyphenated form,
        /// which is useful for matching Start and End lines.
        /// </summary>
        public ResponseTypes DeleteArea(string sessionKey, Guid areaGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteArea sessionKey={0}; areaGuid={1}", sessionKey, areaGuid);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteArea(areaGuid, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteArea sessionKey={0}; areaGuid={1}; response={2}", sessionKey, areaGuid, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards a delete of every area on the session's connection and returns the socket's
        /// response without inspecting it.
        /// </summary>
        public ResponseTypes DeleteAllAreas(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllAreas sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllAreas(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllAreas sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }
        #endregion Area

        #region Language

        /// <summary>
        /// Adds a language. As with areas, the socket method takes the entity first and the session
        /// key second.
        /// </summary>
        public ResponseTypes AddLanguage(string sessionKey, Language language)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start AddLanguage sessionKey={0}; language={1}", sessionKey, language);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.AddLanguage(language, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddLanguage sessionKey={0}; language={1}; response={2}", sessionKey, language, response);
            }
            return response;
        }


        /// <summary>
        /// Forwards a whole Language object for an ISO code change. Which fields the socket uses to
        /// find and update the record is decided by the socket, not here.
        /// </summary>
        public ResponseTypes ModifyLanguageISOCode(string sessionKey, Language language)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ModifyLanguageISOCode sessionKey={0}; language={1}", sessionKey, language);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.ModifyLanguageISOCode(language, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifyLanguageISOCode sessionKey={0}; language={1}; response={2}", sessionKey, language, response);
            }
            return response;
        }

        /// <summary>
        /// The companion of ModifyLanguageISOCode. It also sends the whole Language object and
        /// differs only in which socket method it calls.
        /// </summary>
        public ResponseTypes ModifyISOCodeLanguageName(string sessionKey, Language language)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ModifyISOCodeLanguageName sessionKey={0}; language={1}", sessionKey, language);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.ModifyISOCodeLanguageName(language, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifyISOCodeLanguageName sessionKey={0}; language={1}; response={2}", sessionKey, language, response);
            }
            return response;
        }

        /// <summary>
        /// Reads every language. The session key is used only to choose the connection.
        /// </summary>
        public List<Language> GetAllLanguages(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllLanguages sessionKey={0}", sessionKey);
            }

            List<Language> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetAllLanguages();

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAllLanguages sessionKey={0}; responseCount={1}", sessionKey, response.Count);
            }
            return response;
        }

        /// <summary>
        /// Delta read for languages. It has the same timestamp handling and logging precision as
        /// GetModifiedAreas.
        /// </summary>
        public List<Language> GetModifiedLanguages(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetModifiedLanguages sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);
            }

            List<Language> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedLanguages(timestamp);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedLanguages sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);
            }
            return response;
        }


        /// <summary>
        /// Deletes a language chosen by name, a plain string passed through unchanged, so a null or
        /// empty name reaches the socket as given.
        /// </summary>
        public ResponseTypes DeleteLanguageByName(string sessionKey, string name)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteLanguageByName sessionKey={0}; name={1}", sessionKey, name);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteLanguageByName(name, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteLanguageByName sessionKey={0}; name={1}; response={2}", sessionKey, name, response);
            }
            return response;
        }

        /// <summary>
        /// Deletes a language chosen by ISO code. This and DeleteLanguageByName share the signature
        /// (string, string), so the method name alone decides which key the socket matches on.
        /// </summary>
        public ResponseTypes DeleteLanguageByISOCode(string sessionKey, string isoCode)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteLanguageByISOCode sessionKey={0}; isoCode={1}", sessionKey, isoCode);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteLanguageByISOCode(isoCode, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteLanguageByISOCode sessionKey={0}; isoCode={1}; response={2}", sessionKey, isoCode, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards a delete of all languages and returns the socket's ResponseTypes.
        /// </summary>
        public ResponseTypes DeleteAllLanguages(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllLanguages sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllLanguages(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllLanguages sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Lists UserLanguage entries for an ISO code. The session key is used only to pick the
        /// connection and is not forwarded to the socket.
        /// </summary>
        public List<UserLanguage> GetUsersUsingLanguage(string sessionKey, string isoCode)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetUsersUsingLanguage sessionKey={0}; isoCode={1}", sessionKey, isoCode);
            }

            List<UserLanguage> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetUsersUsingLanguage(isoCode);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetUsersUsingLanguage sessionKey={0}; isoCode={1}; responseCount={2}", sessionKey, isoCode, response.Count);
            }
            return response;
        }

        #endregion Language

        #region AreaActionCount

        /// <summary>
        /// Adds an area action count record, passing the entity and then the session key to the
        /// socket.
        /// </summary>
        public ResponseTypes AddAreaActionCount(string sessionKey, AreaActionCount areaActionCount)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start AddAreaActionCount sessionKey={0}; areaActionCount={1}", sessionKey, areaActionCount);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.AddAreaActionCount(areaActionCount, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddAreaActionCount sessionKey={0}; areaActionCount={1}; response={2}", sessionKey, areaActionCount, response);
            }
            return response;
        }

        /// <summary>
        /// Sends the full AreaActionCount object for modification. The End log formats the same
        /// object reference as the Start log, so if the socket changes the object, the End line
        /// shows the changed state.
        /// </summary>
        public ResponseTypes ModifyAreaActionCount(string sessionKey, AreaActionCount areaActionCount)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ModifyAreaActionCount sessionKey={0}; areaActionCount={1}", sessionKey, areaActionCount);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.ModifyAreaActionCount(areaActionCount, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifyAreaActionCount sessionKey={0}; areaActionCount={1}; response={2}", sessionKey, areaActionCount, response);
            }
            return response;
        }

        /// <summary>
        /// Reads the area action counts for one user, chosen by Guid.
        /// </summary>
        public List<AreaActionCount> GetAreaActionCountsForUser(string sessionKey, Guid userGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAreaActionCountsForUser sessionKey={0}; userGuid={1}", sessionKey, userGuid);
            }

            List<AreaActionCount> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetAreaActionCountsForUser(userGuid);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAreaActionCountsForUser sessionKey={0}; userGuid={1}; responseCount={2}", sessionKey, userGuid, response.Count);
            }
            return response;
        }

        /// <summary>
        /// Reads the area action counts for one area. The area is named by the string areaSIID
        /// here, while DeleteArea selects an area by Guid, so the two lookups take different keys.
        /// </summary>
        public List<AreaActionCount> GetAreaActionCountsForArea(string sessionKey, string areaSIID)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAreaActionCountsForArea sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }

            List<AreaActionCount> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetAreaActionCountsForArea(areaSIID);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAreaActionCountsForArea sessionKey={0}; areaSIID={1}; responseCount={2}", sessionKey, areaSIID, response.Count);
            }
            return response;
        }

        /// <summary>
        /// Reads every area action count. It has the same non-null list precondition for the End
        /// log as the other list reads.
        /// </summary>
        public List<AreaActionCount> GetAllAreaActionCounts(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllAreaActionCounts sessionKey={0}", sessionKey);
            }

            List<AreaActionCount> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetAllAreaActionCounts();

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAllAreaActionCounts sessionKey={0}; responseCount={1}", sessionKey, response.Count);
            }
            return response;
        }

        /// <summary>
        /// Delta read for area action counts, formatted to whole seconds in the log like the other
        /// timestamp reads.
        /// </summary>
        public List<AreaActionCount> GetModifiedAreaActionCounts(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetModifiedAreaActionCounts sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);
            }

            List<AreaActionCount> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedAreaActionCounts(timestamp);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedAreaActionCounts sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);
            }
            return response;
        }


        /// <summary>
        /// Takes a single Guid despite the plural method name, and forwards it with the session key
        /// to the socket's method of the same name.
        /// </summary>
        public ResponseTypes DeleteAreaActionCounts(string sessionKey, Guid areaActionCountGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAreaActionCounts sessionKey={0}; areaActionCountGuid={1}", sessionKey, areaActionCountGuid);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteAreaActionCounts(areaActionCountGuid, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAreaActionCounts sessionKey={0}; areaActionCountGuid={1}; response={2}", sessionKey, areaActionCountGuid, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards a delete of every area action count and returns the socket's response.
        /// </summary>
        public ResponseTypes DeleteAllAreaActionCounts(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllAreaActionCounts sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllAreaActionCounts(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllAreaActionCounts sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        #endregion AreaActionCount

        #region BlockLockUserData
        /// <summary>
        /// The method and socket names use "Blocklock" while the data type is BlockLockUserData.
        /// Search for both spellings when changing this group.
        /// </summary>
        public ResponseTypes AddBlocklockUserData(string sessionKey, BlockLockUserData blocklockUserData)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start AddBlocklockUserData sessionKey={0}; blocklockUserData={1}", sessionKey, blocklockUserData);
            }

            // The entity goes first and the session key second, matching the other add wrappers.
            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.AddBlocklockUserData(blocklockUserData, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End AddBlocklockUserData sessionKey={0}; blocklockUserData={1}; response={2}", sessionKey, blocklockUserData, response);
            }
            return response;
        }


        /// <summary>
        /// Forwards the whole BlockLockUserData object for modification and returns the socket's
        /// result.
        /// </summary>
        public ResponseTypes ModifyBlocklockUserData(string sessionKey, BlockLockUserData blocklockUserData)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ModifyBlocklockUserData sessionKey={0}; blocklockUserData={1}", sessionKey, blocklockUserData);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.ModifyBlocklockUserData(blocklockUserData, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ModifyBlocklockUserData sessionKey={0}; blocklockUserData={1}; response={2}", sessionKey, blocklockUserData, response);
            }
            return response;
        }


        /// <summary>
        /// Lists block-lock user data for an area named by its areaSIID string.
        /// </summary>
        public List<BlockLockUserData> GetBlocklockUsersForArea(string sessionKey, string areaSIID)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetBlocklockUsersForArea sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }

            List<BlockLockUserData> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetBlocklockUsersForArea(areaSIID);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetBlocklockUsersForArea sessionKey={0}; areaSIID={1}; responseCount={2}", sessionKey, areaSIID, response.Count);
            }
            return response;
        }


        /// <summary>
        /// Returns a plain int from the socket instead of a list, so nothing here dereferences a
        /// collection. This call does not depend on a non-null list the way
        /// GetBlocklockUsersForArea does.
        /// </summary>
        public int GetNumberOfBlocklockUsersForArea(string sessionKey, string areaSIID)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetNumberOfBlocklockUsersForArea sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }

            int response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetNumberOfBlocklockUsersForArea(areaSIID);

            if (m_Logger.IsInfoEnabled)
            {
                // The count is logged directly as response rather than as responseCount, unlike
                // the list-returning methods.
                m_Logger.InfoFormat("End GetNumberOfBlocklockUsersForArea sessionKey={0}; areaSIID={1}; response={2}", sessionKey, areaSIID, response);
            }
            return response;
        }


        /// <summary>
        /// Reads the block-lock records for one user Guid. It returns a list, so the End log again
        /// needs a non-null result.
        /// </summary>
        public List<BlockLockUserData> GetBlocklockAreaForUser(string sessionKey, Guid userGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetBlocklockAreaForUser sessionKey={0}; userGuid={1}", sessionKey, userGuid);
            }

            List<BlockLockUserData> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetBlocklockAreaForUser(userGuid);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetBlocklockAreaForUser sessionKey={0}; userGuid={1}; responseCount={2}", sessionKey, userGuid, response.Count);
            }
            return response;
        }


        /// <summary>
        /// Delta read for block-lock user data, with the same timestamp handling as the other
        /// GetModified methods.
        /// </summary>
        public List<BlockLockUserData> GetModifiedBlocklockUserData(string sessionKey, DateTime timestamp)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetModifiedBlocklockUserData sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);
            }

            List<BlockLockUserData> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedBlocklockUserData(timestamp);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetModifiedBlocklockUserData sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);
            }
            return response;
        }

        /// <summary>
        /// Reads all block-lock user data for the session's connection.
        /// </summary>
        public List<BlockLockUserData> GetAllBlocklockUserData(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start GetAllBlocklockUserData sessionKey={0}", sessionKey);
            }

            List<BlockLockUserData> response = this.GetUserDBConnection(sessionKey).UserDBSocket.GetAllBlocklockUserData();

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End GetAllBlocklockUserData sessionKey={0}; responseCount={1}", sessionKey, response.Count);
            }
            return response;
        }


        /// <summary>
        /// Deletes one block-lock record chosen by its Guid.
        /// </summary>
        public ResponseTypes DeleteBlocklockUserData(string sessionKey, Guid blocklockUserGuid)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteBlocklockUserData sessionKey={0}; blocklockUserGuid={1}", sessionKey, blocklockUserGuid);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteBlocklockUserData(blocklockUserGuid, sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteBlocklockUserData sessionKey={0}; blocklockUserGuid={1}; response={2}", sessionKey, blocklockUserGuid, response);
            }
            return response;
        }


        /// <summary>
        /// Forwards a delete of all block-lock user data and returns the socket's ResponseTypes.
        /// </summary>
        public ResponseTypes DeleteAllBlocklockUserData(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DeleteAllBlocklockUserData sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllBlocklockUserData(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DeleteAllBlocklockUserData sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        #endregion BlockLockUserData

        #region Wipe Requests

        /// <summary>
        /// Forwards a reset request for the user database. The wrapper adds no confirmation step or
        /// checks of its own, so any guarding must happen before this call or inside the socket.
        /// </summary>
        public ResponseTypes ResetUserDatabase(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start ResetUserDatabase sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.ResetUserDatabase(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End ResetUserDatabase sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// The wipe wrappers from here on each take only the session key, pass it both to pick the
        /// connection and to the socket method, and differ only in which socket method they call.
        /// </summary>
        public ResponseTypes WipeTimeModelGroup(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start WipeTimeModelGroup sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.WipeTimeModelGroup(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End WipeTimeModelGroup sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards the permissions-group wipe. Like the other wipes, its result is returned
        /// without inspection, so callers must check the ResponseTypes value themselves.
        /// </summary>
        public ResponseTypes WipePermissionsGroup(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start WipePermissionsGroup sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.WipePermissionsGroup(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End WipePermissionsGroup sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards the smartkey-group wipe. This wrapper does not call
        /// DeleteAllSmartkeyTimeGroups, so any link between the two happens inside the socket.
        /// </summary>
        public ResponseTypes WipeSmartkeyGroup(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start WipeSmartkeyGroup sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.WipeSmartkeyGroup(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End WipeSmartkeyGroup sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards the users-group wipe to the session's socket.
        /// </summary>
        public ResponseTypes WipeUsersGroup(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start WipeUsersGroup sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.WipeUsersGroup(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End WipeUsersGroup sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards the languages-group wipe. It is a separate socket call from DeleteAllLanguages,
        /// and the two are not chained here.
        /// </summary>
        public ResponseTypes WipeLanguagesGroup(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start WipeLanguagesGroup sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.WipeLanguagesGroup(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End WipeLanguagesGroup sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards the areas-group wipe, which is likewise a separate socket call from
        /// DeleteAllAreas.
        /// </summary>
        public ResponseTypes WipeAreasGroup(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start WipeAreasGroup sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.WipeAreasGroup(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End WipeAreasGroup sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Forwards a single WipeAll request. It does not call the individual group wipes above, so
        /// their order and coverage are decided entirely by the socket.
        /// </summary>
        public ResponseTypes WipeAll(string sessionKey)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start WipeAll sessionKey={0}", sessionKey);
            }

            ResponseTypes response = this.GetUserDBConnection(sessionKey).UserDBSocket.WipeAll(sessionKey);

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End WipeAll sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        #endregion Wipe Requests

        #endregion UserDB
    }
}
