/*
 * Builds text commands of the form Name(arguments); for a user and access-control database, sends
 * them through the inherited Send, and turns each reply into a ResponseTypes value or into domain
 * objects. Read calls take no lock: they check that the reply is non-empty and classed as Data,
 * split it on the 0x05 record separator, and fill one new object per row with that object's
 * FromString. Most write calls wrap the send: LockDatabase with the caller's lock key and a label,
 * the send only when that returns Success, then UnlockDatabase with the same key and label. GUID
 * arguments travel Base64-encoded inside double quotes, and timestamps travel as quoted
 * year-month-day hour:minute:second text. The Wipe methods chain DeleteAll calls in a fixed order
 * under an outer lock, and each of those calls locks again with the same key.
 */
using System;
using log4net;
using System.Reflection;
using System.Net.Sockets;
using System.IO.Compression;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Core;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Adds only command building and reply parsing on top of DatabaseSocket, which supplies Send,
    /// LockDatabase, UnlockDatabase and the static GetResponseType. Its only fields are the logger
    /// and the separator character, so each method builds its command and parses its reply on its
    /// own.
    /// </summary>
    public class UserDBSocket : DatabaseSocket
    {

        #region Logger
        /// <summary>
        /// A single static logger for all instances, named after the declaring type found through
        /// reflection. In this class only GetAllHolidays writes to it, when it drops a row.
        /// </summary>
        static readonly log4net.ILog m_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Separates the data rows of one reply (DatabaseSocket joins them with 0x05).
        /// </summary>
        private readonly char recordSeparator = '\x05';


        /// <summary>
        /// Internal, so only code in the same assembly can create instances. It takes no arguments
        /// and sets nothing, so any connection state comes from the DatabaseSocket base.
        /// </summary>
        internal UserDBSocket()
        {
        }




        #region ConfigurationParameter Members

        /// <summary>
        /// Reads one configuration parameter. The argument is placed unquoted into
        /// GetConfigurationParameter(...); through its ToString, unlike the quoted GUID arguments
        /// of the other single-item reads. The method returns null when the reply is empty or not
        /// classed as Data, so callers must test for null before use.
        /// </summary>
        public ConfigurationParameter GetConfigurationParameter(ConfigurationParameters param)
        {
            string response = this.Send(String.Format("GetConfigurationParameter({0});", param));
            ConfigurationParameter config = null;
            // The length test comes first and && short-circuits, so an empty reply never reaches
            // GetResponseType and simply leaves config as null.
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                config = new ConfigurationParameter();
                // The whole reply is parsed as one record without a split on the separator,
                // because this command asks for a single parameter.
                config.FromString(response);
            }
            return config;
        }




        /// <summary>
        /// Incremental read of parameters changed since timestamp. The format writes a four-digit
        /// year, two-digit month and day, a 24-hour hour, minutes and seconds inside quotes.
        /// Fractional seconds are dropped and no time-zone conversion takes place, so the caller's
        /// DateTime is sent exactly as it reads. An empty or non-Data reply gives an empty list,
        /// never null.
        /// </summary>
        public List<ConfigurationParameter> GetModifiedConfigurationParameters(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedConfigurationParameters(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<ConfigurationParameter> configs = new List<ConfigurationParameter>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                // Split breaks the reply at each 0x05: two separators give three rows and a reply
                // with none gives one row. An empty segment between two adjacent separators still
                // reaches FromString.
                string[] rows = response.Split(recordSeparator);

                // One new object per row, appended in reply order, so the list order follows the
                // order of the reply.
                for (int i = 0; i < rows.Length; i++)
                {
                    ConfigurationParameter param = new ConfigurationParameter();
                    param.FromString(rows[i]);
                    configs.Add(param);
                }
            }
            return configs;
        }





        /// <summary>
        /// Same parse path as GetModifiedConfigurationParameters, but the command carries no
        /// argument. An empty or non-Data reply yields an empty list.
        /// </summary>
        public List<ConfigurationParameter> GetAllConfigurationParameters()
        {
            string response = this.Send("GetAllConfigurationParameters();");
            List<ConfigurationParameter> configs = new List<ConfigurationParameter>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    ConfigurationParameter param = new ConfigurationParameter();
                    param.FromString(rows[i]);
                    configs.Add(param);
                }
            }
            return configs;
        }



        /// <summary>
        /// Writes a parameter without LockDatabase or UnlockDatabase, unlike the other writes in
        /// this class. The object is formatted through its plain ToString rather than
        /// ToString(true), and the classified reply is returned unchanged.
        /// </summary>
        public ResponseTypes SetConfigurationParameter(ConfigurationParameter param)
        {
            string response = this.Send(String.Format("SetConfigurationParameter({0});", param));
            return DatabaseSocket.GetResponseType(response);
        }


        #endregion






        #region User Members

        /// <summary>
        /// Adds a user under the database lock. Any LockDatabase result other than Success is
        /// returned at once: nothing is sent and no unlock follows. On Success the reply to AddUser
        /// is classified, and that value is returned after the unlock.
        /// </summary>
        public ResponseTypes AddUser(User user, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddUser");
            if (result == ResponseTypes.Success)
            {
				// ToString(true) serializes the whole user into the argument list of the AddUser
				// command.
				string response = this.Send(String.Format("AddUser({0});", user.ToString(true)));
                // result now holds the command outcome in place of the lock outcome, so a rejected
                // AddUser shows in the return value even though the lock succeeded.
                result = DatabaseSocket.GetResponseType(response);

                // Runs only on the Success branch, so a failed lock is never followed by an
                // unlock. Its return value is not read, and the label must match the one passed to
                // LockDatabase above.
                this.UnlockDatabase(lockKey, "AddUser");
            }
            return result;
        }

        /// <summary>
        /// Same lock label, same AddUser command and same flow as AddUser; only the serializer
        /// differs (ToStringForOIIUser(true)). Both variants therefore reach the database side
        /// under the one command name.
        /// </summary>
        public ResponseTypes AddUserforOII(User user, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddUser({0});", user.ToStringForOIIUser(true)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddUser");
            }
            return result;
        }



        /// <summary>
        /// Updates a user under the lock labelled ModifyUser and sends the full user text from
        /// ToString(true), not just the changed fields. A lock failure is returned without anything
        /// being sent.
        /// </summary>
        public ResponseTypes ModifyUser(User user, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyUser({0});", user.ToString(true)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyUser");
            }
            return result;
        }

        /// <summary>
        /// Mirrors ModifyUser, with the same command and label, but serializes through
        /// ToStringForOIIUser(true). This keeps the OII form of the user on the same command path
        /// as ModifyUser.
        /// </summary>
        public ResponseTypes ModifyUserForOII(User user, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyUser({0});", user.ToStringForOIIUser(true)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyUser");
            }
            return result;
        }





        /// <summary>
        /// Looks up one user by GUID. The GUID is converted with Base64Encoder.ConvertGuidToBase64
        /// and wrapped in double quotes. No lock is taken. The method returns null when the reply
        /// is empty or not Data, so a missing user and an error reply look the same to the caller.
        /// </summary>
        public User GetUser(Guid userGuid)
        {
            string response = this.Send(String.Format("GetUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
            User user = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                user = new User();
                user.FromString(response);
            }
            return user;
        }




        /// <summary>
        /// Lists the users from one GetAllUsers command. String.Format with no format items returns
        /// the literal unchanged. An empty or non-Data reply gives an empty list.
        /// </summary>
        public List<User> GetAllUsers()
        {
            string response = this.Send(String.Format("GetAllUsers();"));
            List<User> users = new List<User>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                // The separator is read from the instance field, the same character every list
                // reader here splits on.
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    User user = new User();
                    user.FromString(rows[i]);
                    users.Add(user);
                }
            }
            return users;
        }




        /// <summary>
        /// Incremental read: the same quoted timestamp text as the other GetModified calls,
        /// followed by the same split and per-row FromString as GetAllUsers.
        /// </summary>
        public List<User> GetModifiedUsers(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedUsers(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<User> users = new List<User>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    User user = new User();
                    user.FromString(rows[i]);
                    users.Add(user);
                }
            }
            return users;
        }




        /// <summary>
        /// Locks with the label DeactivateUser and sends only the quoted Base64 GUID, so no other
        /// user field travels. A lock failure is returned unchanged.
        /// </summary>
        public ResponseTypes DeactivateUser(Guid userGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeactivateUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeactivateUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeactivateUser");
            }
            return result;
        }


        /// <summary>
        /// Counterpart of DeactivateUser, using the ActivateUser command and label, in the same
        /// lock, send and unlock order.
        /// </summary>
        public ResponseTypes ActivateUser(Guid userGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ActivateUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ActivateUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ActivateUser");
            }
            return result;
        }


        /// <summary>
        /// Deletes one user by quoted Base64 GUID under the DeleteUser lock. The reply
        /// classification is returned when the lock succeeds, and the lock result is returned when
        /// it does not.
        /// </summary>
        public ResponseTypes DeleteUser(Guid userGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteUser");
            }
            return result;
        }


        /// <summary>
        /// Wraps the GUID in a one-element list and delegates, so a single delete goes through the
        /// same lock and the same comma-joined command as a batch.
        /// </summary>
        public ResponseTypes DeleteUserData(Guid userGuid, string lockKey)
        {
            return this.DeleteUserData(new List<Guid>(new Guid[] { userGuid }), lockKey);
        }

        /// <summary>
        /// Deletes data for many users with one command under one lock. A null list throws at Count
        /// after the lock has been taken and before the unlock.
        /// </summary>
        public ResponseTypes DeleteUserData(List<Guid> userGuids, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteUserData");
            if (result == ResponseTypes.Success)
            {
                // An empty list skips the send but still reaches the unlock below. result then
                // keeps the Success from LockDatabase, so zero GUIDs reports Success.
                if (userGuids.Count > 0)
                {
                    StringBuilder guids = new StringBuilder();
                    foreach (Guid guid in userGuids)
                    {
                        // A comma goes before every item except the first, so three GUIDs give
                        // three quoted Base64 strings joined by two commas, with no leading or
                        // trailing comma.
                        if (guids.Length > 0)
                        {
                            guids.Append(",");
                        }
                        // Each item is quoted here, so the command needs no further quoting when
                        // the builder is inserted.
                        guids.AppendFormat("\"{0}\"", Base64Encoder.ConvertGuidToBase64(guid));
                    }
                    // The StringBuilder is formatted through its ToString, which produces
                    // DeleteUserData("…","…"); with all items in a single argument list.
                    string response = this.Send(String.Format("DeleteUserData({0});", guids));
                    result = DatabaseSocket.GetResponseType(response);
                }
                // Unlocks whether or not anything was sent, as long as the lock succeeded.
                this.UnlockDatabase(lockKey, "DeleteUserData");
            }
            return result;
        }



        /// <summary>
        /// Sends DeleteAllUsers(); with no arguments under the lock of the same name.
        /// WipeUsersGroup calls it last, after the user-linked tables.
        /// </summary>
        public ResponseTypes DeleteAllUsers(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllUsers");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send("DeleteAllUsers();");
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllUsers");
            }
            return result;
        }

        #endregion




        #region Password Members

        /// <summary>
        /// Adds a passcode under the AddPasscodeToUser lock. The whole passcode object goes as
        /// ToString(true), and no separate user GUID argument is passed.
        /// </summary>
        public ResponseTypes AddPasscodeToUser(Password passcode, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddPasscodeToUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddPasscodeToUser({0});", passcode.ToString(true)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddPasscodeToUser");
            }
            return result;
        }




        /// <summary>
        /// Deletes one passcode by its own GUID, Base64-encoded and quoted, under the
        /// DeletePasscode lock.
        /// </summary>
        public ResponseTypes DeletePasscode(Guid passcodeGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeletePasscode");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeletePasscode(\"{0}\");", Base64Encoder.ConvertGuidToBase64(passcodeGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeletePasscode");
            }
            return result;
        }




        /// <summary>
        /// Sends DeleteAllPasscodes(); under its own lock. WipeUsersGroup calls it after the
        /// blocklock data and before the area action counts.
        /// </summary>
        public ResponseTypes DeleteAllPasscodes(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllPasscodes");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send("DeleteAllPasscodes();");
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllPasscodes");
            }
            return result;
        }



        /// <summary>
        /// Unlike the other modify calls, builds its four arguments by hand instead of using
        /// ToString(true). The GUID and the passcode go quoted, and ValidDate and ExpiryDate go
        /// unquoted as year-month-day with no time part.
        /// </summary>
        public ResponseTypes ModifyPasscode(Password passcode, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyPasscode");
            if (result == ResponseTypes.Success)
            {
                // PadLeft(7, '0') fills short codes on the left: "1234" becomes "0001234", while a
                // code of seven or more characters is sent unchanged. The date format strings drop
                // the time of day, so two DateTimes on the same day send identical text.
                string response = this.Send(String.Format("ModifyPasscode(\"{0}\",\"{1}\",{2:yyyy-MM-dd},{3:yyyy-MM-dd});", Base64Encoder.ConvertGuidToBase64(passcode.Guid), passcode.Passcode.PadLeft(7, '0'), passcode.ValidDate, passcode.ExpiryDate));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyPasscode");
            }
            return result;
        }




        /// <summary>
        /// Lists the passcodes of one user, whose GUID is sent quoted and Base64-encoded. Each
        /// 0x05-separated row becomes a Password through FromString, and an empty or non-Data reply
        /// gives an empty list.
        /// </summary>
        public List<Password> GetUserPasscodes(Guid userGuid)
        {
            string response = this.Send(String.Format("GetUserPasscodes(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
            List<Password> passwords = new List<Password>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Password password = new Password();
                    password.FromString(rows[i]);
                    passwords.Add(password);
                }
            }
            return passwords;
        }




        /// <summary>
        /// Sends GetAllUserPasscodes(); with no argument and parses it row by row, as
        /// GetUserPasscodes does.
        /// </summary>
        public List<Password> GetAllUserPasscodes()
        {
            string response = this.Send(String.Format("GetAllUserPasscodes();"));
            List<Password> passwords = new List<Password>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Password password = new Password();
                    password.FromString(rows[i]);
                    passwords.Add(password);
                }
            }
            return passwords;
        }



        /// <summary>
        /// Passcodes changed since timestamp, sent in the shared quoted seconds-precision format.
        /// The rows are parsed into Password objects in reply order.
        /// </summary>
        public List<Password> GetModifiedPasscodes(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedPasscodes(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<Password> passwords = new List<Password>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Password password = new Password();
                    password.FromString(rows[i]);
                    passwords.Add(password);
                }
            }
            return passwords;
        }
        #endregion




        #region AccessProfile Members

        /// <summary>
        /// Adds an access profile under the AddAccessProfile lock, serialized through
        /// ToString(true). A lock failure is returned and nothing is sent.
        /// </summary>
        public ResponseTypes AddAccessProfile(AccessProfile accessProfile, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddAccessProfile");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddAccessProfile({0});", accessProfile.ToString(true)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddAccessProfile");
            }
            return result;
        }



        /// <summary>
        /// Replaces an access profile with the full ToString(true) text under the
        /// ModifyAccessProfile lock, in the same order as the add.
        /// </summary>
        public ResponseTypes ModifyAccessProfile(AccessProfile accessProfile, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyAccessProfile");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyAccessProfile({0});", accessProfile.ToString(true)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyAccessProfile");
            }
            return result;
        }



        /// <summary>
        /// Deletes one access profile by quoted Base64 GUID. Links to users or area time models are
        /// not touched by this command itself; they have their own delete calls.
        /// </summary>
        public ResponseTypes DeleteAccessProfile(Guid accessProfileGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAccessProfile");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAccessProfile(\"{0}\");", Base64Encoder.ConvertGuidToBase64(accessProfileGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAccessProfile");
            }
            return result;
        }



        /// <summary>
        /// Sends DeleteAllAccessProfiles(); under the lock of the same name. WipePermissionsGroup
        /// runs it after the area time models are cleared.
        /// </summary>
        public ResponseTypes DeleteAllAccessProfiles(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllAccessProfiles");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllAccessProfiles();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllAccessProfiles");
            }
            return result;
        }



        /// <summary>
        /// Single access profile by GUID. The method returns null for an empty or non-Data reply,
        /// and otherwise parses the whole reply as one profile.
        /// </summary>
        public AccessProfile GetAccessProfile(Guid accessProfileGuid)
        {
            string response = this.Send(String.Format("GetAccessProfile(\"{0}\");", Base64Encoder.ConvertGuidToBase64(accessProfileGuid)));
            AccessProfile accessProfile = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                accessProfile = new AccessProfile();
                accessProfile.FromString(response);
            }
            return accessProfile;
        }




        /// <summary>
        /// Every access profile in reply order, one per 0x05-separated row. An empty or non-Data
        /// reply gives an empty list.
        /// </summary>
        public List<AccessProfile> GetAllAccessProfiles()
        {
            string response = this.Send(String.Format("GetAllAccessProfiles();"));
            List<AccessProfile> accessProfiles = new List<AccessProfile>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                // The reply is split on the same 0x05 separator used by all list readers here.
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AccessProfile accessProfile = new AccessProfile();
                    accessProfile.FromString(rows[i]);
                    accessProfiles.Add(accessProfile);
                }
            }
            return accessProfiles;
        }


        /// <summary>
        /// Access profiles changed since timestamp, using the shared quoted date-time text and the
        /// same row parsing as GetAllAccessProfiles.
        /// </summary>
        public List<AccessProfile> GetModifiedAccessProfiles(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedAccessProfiles(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<AccessProfile> accessProfiles = new List<AccessProfile>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AccessProfile accessProfile = new AccessProfile();
                    accessProfile.FromString(rows[i]);
                    accessProfiles.Add(accessProfile);
                }
            }
            return accessProfiles;
        }



        #endregion




        #region UserAccessProfile Members

        /// <summary>
        /// Links an access profile to a user. The whole assignment goes as ToString(true) under the
        /// AssignAccessProfileToUser lock, and the reply classification is returned.
        /// </summary>
        public ResponseTypes AssignAccessProfileToUser(UserAccessProfile assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AssignAccessProfileToUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AssignAccessProfileToUser({0});", assignment.ToString(true)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AssignAccessProfileToUser");
            }
            return result;
        }




        /// <summary>
        /// Lists the user links of one access profile, selected by quoted Base64 GUID. Each row is
        /// parsed with FromString(row, true), the only UserAccessProfile reader here that passes
        /// that second argument. The same row text can therefore fill the object differently from
        /// the other readers.
        /// </summary>
        public List<UserAccessProfile> GetAllUsersAssignedToAccessProfile(Guid accessProfileGuid)
        {
            string response = this.Send(String.Format("GetAllUsersAssignedToAccessProfile(\"{0}\");", Base64Encoder.ConvertGuidToBase64(accessProfileGuid)));
            List<UserAccessProfile> assignments = new List<UserAccessProfile>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserAccessProfile assignment = new UserAccessProfile();
                    assignment.FromString(rows[i], true);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Lists the profile links of one user by quoted Base64 GUID. Rows go through the
        /// one-argument FromString, unlike GetAllUsersAssignedToAccessProfile.
        /// </summary>
        public List<UserAccessProfile> GetAllAccessProfilesAssignedToUser(Guid userGuid)
        {
            string response = this.Send(String.Format("GetAllAccessProfilesAssignedToUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
            List<UserAccessProfile> assignments = new List<UserAccessProfile>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserAccessProfile assignment = new UserAccessProfile();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Every user to access profile link, parsed row by row with the one-argument FromString.
        /// </summary>
        public List<UserAccessProfile> GetAllUserAccessProfileRelations()
        {
            string response = this.Send(String.Format("GetAllUserAccessProfileRelations();"));
            List<UserAccessProfile> assignments = new List<UserAccessProfile>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserAccessProfile assignment = new UserAccessProfile();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }



        /// <summary>
        /// Links changed since timestamp, in the shared quoted format. The parsing matches
        /// GetAllUserAccessProfileRelations.
        /// </summary>
        public List<UserAccessProfile> GetModifiedUserAccessProfileRelations(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedUserAccessProfileRelations(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<UserAccessProfile> assignments = new List<UserAccessProfile>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserAccessProfile assignment = new UserAccessProfile();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Removes one link, identified only by its two GUIDs: the user first, then the access
        /// profile, each Base64-encoded and quoted. No other field of the assignment is sent, so
        /// swapping the order would name a different pair.
        /// </summary>
        public ResponseTypes RemoveAccessProfileFromUser(UserAccessProfile assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "RemoveAccessProfileFromUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("RemoveAccessProfileFromUser(\"{0}\",\"{1}\");", Base64Encoder.ConvertGuidToBase64(assignment.UserGuid), Base64Encoder.ConvertGuidToBase64(assignment.AccessProfileGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "RemoveAccessProfileFromUser");
            }
            return result;
        }




        /// <summary>
        /// Clears every user to access profile link under its own lock. WipePermissionsGroup,
        /// WipeUsersGroup and WipeAreasGroup all call it.
        /// </summary>
        public ResponseTypes DeleteAllUserToAccessProfileAssignments(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllUserToAccessProfileAssignments");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllUserToAccessProfileAssignments();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllUserToAccessProfileAssignments");
            }
            return result;
        }




        #endregion




        #region AllowedOperations Members

        /// <summary>
        /// Adds an allowed-operations record, serialized with ToString(true), under the
        /// AddAllowedOperations lock.
        /// </summary>
        public ResponseTypes AddAllowedOperations(AllowedOperation allowedOperation, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddAllowedOperations");
            if (result == ResponseTypes.Success)
            {
                // The reply is kept only to be classified on the next line.
                string response = this.Send(String.Format("AddAllowedOperations({0});", allowedOperation.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddAllowedOperations");
            }
            return result;
        }



        /// <summary>
        /// Replaces an allowed-operations record with its full ToString(true) text under the
        /// ModifyAllowedOperations lock.
        /// </summary>
        public ResponseTypes ModifyAllowedOperations(AllowedOperation allowedOperation, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyAllowedOperations");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyAllowedOperations({0});", allowedOperation.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyAllowedOperations");
            }
            return result;
        }



        /// <summary>
        /// Single allowed-operations record selected by the given GUID in quoted Base64. The method
        /// returns null for an empty or non-Data reply.
        /// </summary>
        public AllowedOperation GetAllowedOperations(Guid permissionsGuid)
        {
            string response = this.Send(String.Format("GetAllowedOperations(\"{0}\");", Base64Encoder.ConvertGuidToBase64(permissionsGuid)));
            AllowedOperation allowedOperation = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                allowedOperation = new AllowedOperation();
                allowedOperation.FromString(response);
            }
            return allowedOperation;
        }



        /// <summary>
        /// Every allowed-operations record, one per row, in reply order.
        /// </summary>
        public List<AllowedOperation> GetAllAllowedOperations()
        {
            string response = this.Send(String.Format("GetAllAllowedOperations();"));
            List<AllowedOperation> allowedOperations = new List<AllowedOperation>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AllowedOperation allowedOperation = new AllowedOperation();
                    allowedOperation.FromString(rows[i]);
                    allowedOperations.Add(allowedOperation);
                }
            }
            return allowedOperations;
        }


        /// <summary>
        /// Allowed-operations records changed since timestamp, in the shared quoted
        /// seconds-precision format.
        /// </summary>
        public List<AllowedOperation> GetModifiedAllowedOperations(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedAllowedOperations(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<AllowedOperation> allowedOperations = new List<AllowedOperation>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AllowedOperation allowedOperation = new AllowedOperation();
                    allowedOperation.FromString(rows[i]);
                    allowedOperations.Add(allowedOperation);
                }
            }
            return allowedOperations;
        }



        /// <summary>
        /// Deletes the allowed-operations record with the given GUID under the
        /// DeleteAllowedOperations lock.
        /// </summary>
        public ResponseTypes DeleteAllowedOperations(Guid permissionsGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllowedOperations");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllowedOperations(\"{0}\");", Base64Encoder.ConvertGuidToBase64(permissionsGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllowedOperations");
            }
            return result;
        }



        /// <summary>
        /// Sends DeleteAllAllowedOperations(); under the lock of the same name.
        /// WipePermissionsGroup runs it after the access profiles are deleted.
        /// </summary>
        public ResponseTypes DeleteAllAllowedOperations(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllAllowedOperations");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllAllowedOperations();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllAllowedOperations");
            }
            return result;
        }



        #endregion




        #region AreaTimeModel Members

        /// <summary>
        /// Adds an area time model as ToString(true) under the AddAreaTimeModel lock. A lock
        /// failure is returned without a send.
        /// </summary>
        public ResponseTypes AddAreaTimeModel(AreaTimeModel areaTimeModel, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddAreaTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddAreaTimeModel({0});", areaTimeModel.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddAreaTimeModel");
            }
            return result;
        }



        /// <summary>
        /// Replaces an area time model with its full serialized form under the ModifyAreaTimeModel
        /// lock.
        /// </summary>
        public ResponseTypes ModifyAreaTimeModel(AreaTimeModel areaTimeModel, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyAreaTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyAreaTimeModel({0});", areaTimeModel.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyAreaTimeModel");
            }
            return result;
        }



        /// <summary>
        /// One area time model by quoted Base64 GUID, or null when the reply is empty or not Data.
        /// </summary>
        public AreaTimeModel GetAreaTimeModel(Guid areaTimeModelGuid)
        {
            string response = this.Send(String.Format("GetAreaTimeModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(areaTimeModelGuid)));
            AreaTimeModel areaTimeModel = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                areaTimeModel = new AreaTimeModel();
                areaTimeModel.FromString(response);
            }
            return areaTimeModel;
        }



        /// <summary>
        /// Every area time model, one per 0x05-separated row. An empty or non-Data reply gives an
        /// empty list.
        /// </summary>
        public List<AreaTimeModel> GetAllAreaTimeModels()
        {
            string response = this.Send(String.Format("GetAllAreaTimeModels();"));
            List<AreaTimeModel> areaTimeModels = new List<AreaTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModel areaTimeModel = new AreaTimeModel();
                    areaTimeModel.FromString(rows[i]);
                    areaTimeModels.Add(areaTimeModel);
                }
            }
            return areaTimeModels;
        }




        /// <summary>
        /// Area time models changed since timestamp, parsed as in GetAllAreaTimeModels.
        /// </summary>
        public List<AreaTimeModel> GetModifiedAreaTimeModels(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedAreaTimeModels(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<AreaTimeModel> areaTimeModels = new List<AreaTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModel areaTimeModel = new AreaTimeModel();
                    areaTimeModel.FromString(rows[i]);
                    areaTimeModels.Add(areaTimeModel);
                }
            }
            return areaTimeModels;
        }



        /// <summary>
        /// Deletes one area time model by GUID under the DeleteAreaTimeModel lock.
        /// </summary>
        public ResponseTypes DeleteAreaTimeModel(Guid areaTimeModelGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAreaTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAreaTimeModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(areaTimeModelGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAreaTimeModel");
            }
            return result;
        }




        /// <summary>
        /// Clears all area time models. Both WipeTimeModelGroup and WipePermissionsGroup call it
        /// after removing the link tables that point at them.
        /// </summary>
        public ResponseTypes DeleteAllAreaTimeModels(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllAreaTimeModels");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllAreaTimeModels();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllAreaTimeModels");
            }
            return result;
        }




        #endregion




        #region AreaTimeModelArea Members

        /// <summary>
        /// Links an area to an area time model. The assignment goes through ToString(true) under
        /// the AssignAreaToAreaTimeModel lock.
        /// </summary>
        public ResponseTypes AssignAreaToAreaTimeModel(AreaTimeModelArea assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AssignAreaToAreaTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AssignAreaToAreaTimeModel({0});", assignment.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AssignAreaToAreaTimeModel");
            }
            return result;
        }




        /// <summary>
        /// Areas linked to one area time model, selected by quoted Base64 GUID. Each row becomes an
        /// AreaTimeModelArea.
        /// </summary>
        public List<AreaTimeModelArea> GetAreasAssignedToAreaTimeModel(Guid areaTimeModelGuid)
        {
            string response = this.Send(String.Format("GetAreasAssignedToAreaTimeModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(areaTimeModelGuid)));
            List<AreaTimeModelArea> assignments = new List<AreaTimeModelArea>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModelArea assignment = new AreaTimeModelArea();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Area time models linked to one area. The area is named by a plain string placed between
        /// quotes as given, not converted with Base64Encoder as the GUID arguments are.
        /// </summary>
        public List<AreaTimeModelArea> GetAreaTimeModelsAssignedToArea(string areaSiid)
        {
            string response = this.Send(String.Format("GetAreaTimeModelsAssignedToArea(\"{0}\");", areaSiid));
            List<AreaTimeModelArea> assignments = new List<AreaTimeModelArea>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModelArea assignment = new AreaTimeModelArea();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Every area to area time model link, one per row, in reply order.
        /// </summary>
        public List<AreaTimeModelArea> GetAllAreaToAreaTimeModelAssignments()
        {
            string response = this.Send(String.Format("GetAllAreaToAreaTimeModelAssignments();"));
            List<AreaTimeModelArea> assignments = new List<AreaTimeModelArea>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModelArea assignment = new AreaTimeModelArea();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }

        /// <summary>
        /// Area to area time model links changed since timestamp, parsed as in
        /// GetAllAreaToAreaTimeModelAssignments.
        /// </summary>
        public List<AreaTimeModelArea> GetModifiedAreaToAreaTimeModelAssignments(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedAreaToAreaTimeModelAssignments(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<AreaTimeModelArea> assignments = new List<AreaTimeModelArea>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModelArea assignment = new AreaTimeModelArea();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }



        /// <summary>
        /// Deletes one area link by sending the full ToString(true) text of the assignment, unlike
        /// RemoveAccessProfileFromUser, which sends only the two GUIDs.
        /// </summary>
        public ResponseTypes DeleteAreaToAreaTimeModelAssignment(AreaTimeModelArea areaTimeModelArea, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAreaToAreaTimeModelAssignment");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAreaToAreaTimeModelAssignment({0});", areaTimeModelArea.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAreaToAreaTimeModelAssignment");
            }
            return result;
        }




        /// <summary>
        /// Clears all area to area time model links. The wipe groups run it before
        /// DeleteAllAreaTimeModels, so the links go before the models they join.
        /// </summary>
        public ResponseTypes DeleteAllAreaToAreaTimeModelAssignments(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllAreaToAreaTimeModelAssignments");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllAreaToAreaTimeModelAssignments();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllAreaToAreaTimeModelAssignments");
            }
            return result;
        }




        #endregion











        #region AreaTimeModelAP Members

        /// <summary>
        /// Links an area time model to an access profile. It serializes with the two-argument
        /// ToString(true, true), and it is one of only two calls in this class that do.
        /// </summary>
        public ResponseTypes AssignAreaTimeModelToAccessProfile(AreaTimeModelAP assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AssignAreaTimeModelToAccessProfile");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AssignAreaTimeModelToAccessProfile({0});", assignment.ToString(true, true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AssignAreaTimeModelToAccessProfile");
            }
            return result;
        }



        /// <summary>
        /// Area time model links of one access profile, selected by quoted Base64 GUID and parsed
        /// with the one-argument FromString.
        /// </summary>
        public List<AreaTimeModelAP> GetAreaTimeModelsAssignedToAccessProfile(Guid accessProfileGuid)
        {
            string response = this.Send(String.Format("GetAreaTimeModelsAssignedToAccessProfile(\"{0}\");", Base64Encoder.ConvertGuidToBase64(accessProfileGuid)));
            List<AreaTimeModelAP> assignments = new List<AreaTimeModelAP>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModelAP assignment = new AreaTimeModelAP();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }



        /// <summary>
        /// Access profile links of one area time model. Each row is parsed with FromString(row,
        /// false), while the other AreaTimeModelAP readers here use the one-argument form.
        /// </summary>
        public List<AreaTimeModelAP> GetAccessProfilesAssignedToAreaTimeModel(Guid areaTimeModelGuid)
        {
            string response = this.Send(String.Format("GetAccessProfilesAssignedToAreaTimeModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(areaTimeModelGuid)));
            List<AreaTimeModelAP> assignments = new List<AreaTimeModelAP>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModelAP assignment = new AreaTimeModelAP();
                    assignment.FromString(rows[i], false);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Every access profile to area time model link, one per row.
        /// </summary>
        public List<AreaTimeModelAP> GetAllAccessProfileAreaTimeModelRelations()
        {
            string response = this.Send(String.Format("GetAllAccessProfileAreaTimeModelRelations();"));
            List<AreaTimeModelAP> assignments = new List<AreaTimeModelAP>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModelAP assignment = new AreaTimeModelAP();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }


        /// <summary>
        /// Access profile to area time model links changed since timestamp, in the shared quoted
        /// date-time format.
        /// </summary>
        public List<AreaTimeModelAP> GetModifiedAccessProfileAreaTimeModelRelations(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedAccessProfileAreaTimeModelRelations(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<AreaTimeModelAP> assignments = new List<AreaTimeModelAP>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaTimeModelAP assignment = new AreaTimeModelAP();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Deletes every access profile link of one area time model, selected by its quoted Base64
        /// GUID, in a single command under its own lock.
        /// </summary>
        public ResponseTypes DeleteAccessProfileAssignmentsForAreaTimeModel(Guid areaTimeModelGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAccessProfileAssignmentsForAreaTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAccessProfileAssignmentsForAreaTimeModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(areaTimeModelGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAccessProfileAssignmentsForAreaTimeModel");
            }
            return result;
        }




        /// <summary>
        /// The reverse of DeleteAccessProfileAssignmentsForAreaTimeModel: it deletes every area
        /// time model link of one access profile, selected by GUID.
        /// </summary>
        public ResponseTypes DeleteAreaTimeModelAssignmentsForAccessProfile(Guid accessProfileGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAreaTimeModelAssignmentsForAccessProfile");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAreaTimeModelAssignmentsForAccessProfile(\"{0}\");", Base64Encoder.ConvertGuidToBase64(accessProfileGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAreaTimeModelAssignmentsForAccessProfile");
            }
            return result;
        }




        /// <summary>
        /// Deletes one link by sending ToString(true, true), the same serialization
        /// AssignAreaTimeModelToAccessProfile uses to create it.
        /// </summary>
        public ResponseTypes DeleteAreaTimeModelToAccessProfileAssignment(AreaTimeModelAP areaTimeModelAccessProfile, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAreaTimeModelToAccessProfileAssignment");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAreaTimeModelToAccessProfileAssignment({0});", areaTimeModelAccessProfile.ToString(true, true)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAreaTimeModelToAccessProfileAssignment");
            }
            return result;
        }



        /// <summary>
        /// Clears every area time model to access profile link. WipeTimeModelGroup,
        /// WipePermissionsGroup and WipeAreasGroup each run it first, before anything it refers to
        /// is deleted.
        /// </summary>
        public ResponseTypes DeleteAllAreaTimeModelToAccessProfileAssignments(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllAreaTimeModelToAccessProfileAssignments");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllAreaTimeModelToAccessProfileAssignments();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllAreaTimeModelToAccessProfileAssignments");
            }
            return result;
        }




        #endregion








        #region OperationID Members
        /// <summary>
        /// The only member in its region: it reads every OperationID row and offers no write or
        /// single-item lookup. An empty or non-Data reply gives an empty list.
        /// </summary>
        public List<OperationID> GetAllOperationIDs()
        {
            string response = this.Send(String.Format("GetAllOperationIDs();"));
            List<OperationID> operationIDs = new List<OperationID>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    OperationID operationID = new OperationID();
                    operationID.FromString(rows[i]);
                    operationIDs.Add(operationID);
                }
            }
            return operationIDs;
        }
        #endregion










        #region Holiday Members

        /// <summary>
        /// Adds a holiday as ToString(true) under the AddHoliday lock. A lock failure is returned
        /// without a send.
        /// </summary>
        public ResponseTypes AddHoliday(Holiday holiday, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddHoliday");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddHoliday({0});", holiday.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddHoliday");
            }
            return result;
        }



        /// <summary>
        /// Replaces a holiday with its full serialized form under the ModifyHoliday lock.
        /// </summary>
        public ResponseTypes ModifyHoliday(Holiday holiday, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyHoliday");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyHoliday({0});", holiday.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyHoliday");
            }
            return result;
        }



        /// <summary>
        /// One holiday by quoted Base64 GUID. Besides the empty and non-Data cases, it also returns
        /// null when the parsed Frequency is none of HolidayRecurring, HolidaySpecific or
        /// HolidayDateRange, so a stored holiday with any other frequency reads like a missing one.
        /// </summary>
        public Holiday GetHoliday(Guid holidayGuid)
        {
            string response = this.Send(String.Format("GetHoliday(\"{0}\");", Base64Encoder.ConvertGuidToBase64(holidayGuid)));
            Holiday holiday = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                holiday = new Holiday();
                holiday.FromString(response);

                // The frequency test runs after FromString, because the frequency is only known
                // once the row is parsed. A rejected holiday is discarded here without a log
                // entry, unlike in GetAllHolidays.
                if ((holiday.Frequency != HolidayFrequencyTypes.HolidayRecurring) &&
                   (holiday.Frequency != HolidayFrequencyTypes.HolidaySpecific) &&
                   (holiday.Frequency != HolidayFrequencyTypes.HolidayDateRange))
                {
                    holiday = null;
                }
            }
            return holiday;
        }




        /// <summary>
        /// Parses every row but keeps only holidays whose frequency is one of the three accepted
        /// types; the others are logged and left out. Five rows with one unknown frequency give
        /// four holidays, so the list can be shorter than the reply.
        /// </summary>
        public List<Holiday> GetAllHolidays()
        {
            string response = this.Send(String.Format("GetAllHolidays();"));
            List<Holiday> holidays = new List<Holiday>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Holiday holiday = new Holiday();
                    holiday.FromString(rows[i]);

                    // The accepted set here is the same three values GetHoliday tests; keep the
                    // two checks in step when adding a frequency type.
                    if ((holiday.Frequency == HolidayFrequencyTypes.HolidayRecurring) ||
                       (holiday.Frequency == HolidayFrequencyTypes.HolidaySpecific) ||
                       (holiday.Frequency == HolidayFrequencyTypes.HolidayDateRange))
                    {
                        holidays.Add(holiday);
                    }
                    else
                    {
                        // IsErrorEnabled is tested first so the message is only formatted when
                        // error logging is on. The entry names the holiday and its raw frequency
                        // value.
                        if (m_Logger.IsErrorEnabled) m_Logger.ErrorFormat("Holiday {0} has invalid frequency '{1}'. Not adding to configuration.", holiday.Name, holiday.Frequency);
                    }

                }
            }
            return holidays;
        }




        /// <summary>
        /// Holidays changed since timestamp. Unlike GetAllHolidays and GetHoliday, it applies no
        /// frequency filter, so every parsed row is returned whatever its frequency.
        /// </summary>
        public List<Holiday> GetModifiedHolidays(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedHolidays(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<Holiday> holidays = new List<Holiday>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Holiday holiday = new Holiday();
                    holiday.FromString(rows[i]);
                    holidays.Add(holiday);
                }
            }
            return holidays;
        }




        /// <summary>
        /// Deletes one holiday by GUID under the DeleteHoliday lock. Its time model links are
        /// removed by the HolidayTimeModel calls, not here.
        /// </summary>
        public ResponseTypes DeleteHoliday(Guid holidayGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteHoliday");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteHoliday(\"{0}\");", Base64Encoder.ConvertGuidToBase64(holidayGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteHoliday");
            }
            return result;
        }




        /// <summary>
        /// Clears all holidays. WipeTimeModelGroup runs it right after
        /// DeleteAllTimeModelToHolidayAssignments.
        /// </summary>
        public ResponseTypes DeleteAllHolidays(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllHolidays");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllHolidays();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllHolidays");
            }
            return result;
        }




        #endregion




        #region TimeModel Members

        /// <summary>
        /// Adds a time model as ToString(true) under the AddTimeModel lock, and returns the reply
        /// type when the lock succeeds.
        /// </summary>
        public ResponseTypes AddTimeModel(TimeModel timeModel, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddTimeModel({0});", timeModel.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddTimeModel");
            }
            return result;
        }




        /// <summary>
        /// Replaces a time model with its full serialized form under the ModifyTimeModel lock.
        /// </summary>
        public ResponseTypes ModifyTimeModel(TimeModel timeModel, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyTimeModel({0});", timeModel.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyTimeModel");
            }
            return result;
        }



        /// <summary>
        /// One time model by quoted Base64 GUID, or null for an empty or non-Data reply.
        /// </summary>
        public TimeModel GetTimeModel(Guid timeModelGuid)
        {
            string response = this.Send(String.Format("GetTimeModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(timeModelGuid)));
            TimeModel timeModel = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                timeModel = new TimeModel();
                timeModel.FromString(response);
            }
            return timeModel;
        }




        /// <summary>
        /// Every time model, one per 0x05-separated row, in reply order.
        /// </summary>
        public List<TimeModel> GetAllTimeModels()
        {
            string response = this.Send(String.Format("GetAllTimeModels();"));
            List<TimeModel> timeModels = new List<TimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    TimeModel timeModel = new TimeModel();
                    timeModel.FromString(rows[i]);
                    timeModels.Add(timeModel);
                }
            }
            return timeModels;
        }




        /// <summary>
        /// Time models changed since timestamp, parsed as in GetAllTimeModels.
        /// </summary>
        public List<TimeModel> GetModifiedTimeModels(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedTimeModels(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<TimeModel> timeModels = new List<TimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    TimeModel timeModel = new TimeModel();
                    timeModel.FromString(rows[i]);
                    timeModels.Add(timeModel);
                }
            }
            return timeModels;
        }




        /// <summary>
        /// Deletes one time model by GUID under the DeleteTimeModel lock.
        /// </summary>
        public ResponseTypes DeleteTimeModel(Guid timeModelGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteTimeModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(timeModelGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteTimeModel");
            }
            return result;
        }




        /// <summary>
        /// Clears all time models. WipeTimeModelGroup runs it last, after the holiday links, day
        /// links and day models have been removed.
        /// </summary>
        public ResponseTypes DeleteAllTimeModels(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllTimeModels");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllTimeModels();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllTimeModels");
            }
            return result;
        }




        #endregion




        #region HolidayTimeModel Members

        /// <summary>
        /// Links a time model to a holiday, with the assignment serialized by ToString(true), under
        /// the AssignTimeModelToHoliday lock.
        /// </summary>
        public ResponseTypes AssignTimeModelToHoliday(HolidayTimeModel assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AssignTimeModelToHoliday");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AssignTimeModelToHoliday({0});", assignment.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AssignTimeModelToHoliday");
            }
            return result;
        }




        /// <summary>
        /// Time model links of one holiday, selected by quoted Base64 GUID. Each row becomes a
        /// HolidayTimeModel.
        /// </summary>
        public List<HolidayTimeModel> GetTimeModelsAssignedToHoliday(Guid holidayGuid)
        {
            string response = this.Send(String.Format("GetTimeModelsAssignedToHoliday(\"{0}\");", Base64Encoder.ConvertGuidToBase64(holidayGuid)));
            List<HolidayTimeModel> assignments = new List<HolidayTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    HolidayTimeModel assignment = new HolidayTimeModel();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Holiday links of one time model; the same row type as GetTimeModelsAssignedToHoliday,
        /// selected from the other side.
        /// </summary>
        public List<HolidayTimeModel> GetHolidaysAssignedToTimeModel(Guid timeModelGuid)
        {
            string response = this.Send(String.Format("GetHolidaysAssignedToTimeModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(timeModelGuid)));
            List<HolidayTimeModel> assignments = new List<HolidayTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    HolidayTimeModel assignment = new HolidayTimeModel();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Every time model to holiday link, one per row.
        /// </summary>
        public List<HolidayTimeModel> GetAllTimeModelToHolidayAssignments()
        {
            string response = this.Send(String.Format("GetAllTimeModelToHolidayAssignments();"));
            List<HolidayTimeModel> assignments = new List<HolidayTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    HolidayTimeModel assignment = new HolidayTimeModel();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }



        /// <summary>
        /// Time model to holiday links changed since timestamp, in the shared quoted format.
        /// </summary>
        public List<HolidayTimeModel> GetModifiedTimeModelToHolidayAssignments(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedTimeModelToHolidayAssignments(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<HolidayTimeModel> assignments = new List<HolidayTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    HolidayTimeModel assignment = new HolidayTimeModel();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Deletes one holiday link by sending the full ToString(true) text of the assignment under
        /// its own lock.
        /// </summary>
        public ResponseTypes DeleteTimeModelToHolidayAssignment(HolidayTimeModel holidayTimeModel, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteTimeModelToHolidayAssignment");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteTimeModelToHolidayAssignment({0});", holidayTimeModel.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteTimeModelToHolidayAssignment");
            }
            return result;
        }




        /// <summary>
        /// Clears every time model to holiday link. WipeTimeModelGroup runs it before
        /// DeleteAllHolidays.
        /// </summary>
        public ResponseTypes DeleteAllTimeModelToHolidayAssignments(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllTimeModelToHolidayAssignments");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllTimeModelToHolidayAssignments();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllTimeModelToHolidayAssignments");
            }
            return result;
        }




        #endregion




        #region DayToTimeModel Members

        /// <summary>
        /// Links a day to a time model, with the assignment serialized by ToString(true), under the
        /// AssignDayToTimeModel lock.
        /// </summary>
        public ResponseTypes AssignDayToTimeModel(DayToTimeModel assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AssignDayToTimeModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AssignDayToTimeModel({0});", assignment.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AssignDayToTimeModel");
            }
            return result;
        }



        /// <summary>
        /// Updates the days of an existing day to time model link by sending the full serialized
        /// assignment under the ModifyDayToTimeModelDays lock.
        /// </summary>
        public ResponseTypes ModifyDayToTimeModelDays(DayToTimeModel assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyDayToTimeModelDays");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyDayToTimeModelDays({0});", assignment.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyDayToTimeModelDays");
            }
            return result;
        }




        /// <summary>
        /// Day links of one time model, selected by quoted Base64 GUID, one DayToTimeModel per row.
        /// </summary>
        public List<DayToTimeModel> GetDayToTimeModelAssignments(Guid timeModelGuid)
        {
            string response = this.Send(String.Format("GetDayToTimeModelAssignments(\"{0}\");", Base64Encoder.ConvertGuidToBase64(timeModelGuid)));
            List<DayToTimeModel> assignments = new List<DayToTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    DayToTimeModel assignment = new DayToTimeModel();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Every day to time model link, in reply order.
        /// </summary>
        public List<DayToTimeModel> GetAllDayToTimeModelAssignments()
        {
            string response = this.Send(String.Format("GetAllDayToTimeModelAssignments();"));
            List<DayToTimeModel> assignments = new List<DayToTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    DayToTimeModel assignment = new DayToTimeModel();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Day to time model links changed since timestamp, parsed as in
        /// GetAllDayToTimeModelAssignments.
        /// </summary>
        public List<DayToTimeModel> GetModifiedDayToTimeModelAssignments(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedDayToTimeModelAssignments(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<DayToTimeModel> assignments = new List<DayToTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    DayToTimeModel assignment = new DayToTimeModel();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Identifies the link by the time model GUID and the day number only.
        /// </summary>
        public ResponseTypes DeleteDayToTimeModelAssignment(DayToTimeModel assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteDayToTimeModelAssignment");
            if (result == ResponseTypes.Success)
            {
                // The GUID goes quoted and Base64-encoded, while DayNumber goes unquoted as
                // String.Format renders it; a DayNumber of 3 ends the command with ,3);.
                string response = this.Send(String.Format("DeleteDayToTimeModelAssignment(\"{0}\",{1});", Base64Encoder.ConvertGuidToBase64(assignment.TimeModelGuid), assignment.DayNumber));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteDayToTimeModelAssignment");
            }
            return result;
        }




        /// <summary>
        /// Clears every day to time model link. WipeTimeModelGroup runs it before
        /// DeleteAllDayModels.
        /// </summary>
        public ResponseTypes DeleteAllDayToTimeModelAssignments(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllDayToTimeModelAssignments");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllDayToTimeModelAssignments();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllDayToTimeModelAssignments");
            }
            return result;
        }




        #endregion




        #region DayModel Members

        /// <summary>
        /// Adds a day model as ToString(true) under the AddDayModel lock.
        /// </summary>
        public ResponseTypes AddDayModel(DayModel dayModel, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddDayModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddDayModel({0});", dayModel.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddDayModel");
            }
            return result;
        }



        /// <summary>
        /// Replaces a day model with its full serialized form under the ModifyDayModel lock.
        /// </summary>
        public ResponseTypes ModifyDayModel(DayModel dayModel, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyDayModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyDayModel({0});", dayModel.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyDayModel");
            }
            return result;
        }



        /// <summary>
        /// One day model by quoted Base64 GUID, or null for an empty or non-Data reply.
        /// </summary>
        public DayModel GetDayModel(Guid dayModelGuid)
        {
            string response = this.Send(String.Format("GetDayModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(dayModelGuid)));
            DayModel dayModel = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                dayModel = new DayModel();
                dayModel.FromString(response);
            }
            return dayModel;
        }




        /// <summary>
        /// Every day model, one per row, in reply order.
        /// </summary>
        public List<DayModel> GetAllDayModels()
        {
            string response = this.Send(String.Format("GetAllDayModels();"));
            List<DayModel> dayModels = new List<DayModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    DayModel dayModel = new DayModel();
                    dayModel.FromString(rows[i]);
                    dayModels.Add(dayModel);
                }
            }
            return dayModels;
        }




        /// <summary>
        /// Day models changed since timestamp, parsed as in GetAllDayModels.
        /// </summary>
        public List<DayModel> GetModifiedDayModels(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedDayModels(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<DayModel> dayModels = new List<DayModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    DayModel dayModel = new DayModel();
                    dayModel.FromString(rows[i]);
                    dayModels.Add(dayModel);
                }
            }
            return dayModels;
        }




        /// <summary>
        /// Deletes one day model by GUID under the DeleteDayModel lock.
        /// </summary>
        public ResponseTypes DeleteDayModel(Guid dayModelGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteDayModel");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteDayModel(\"{0}\");", Base64Encoder.ConvertGuidToBase64(dayModelGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteDayModel");
            }
            return result;
        }




        /// <summary>
        /// Clears all day models. WipeTimeModelGroup runs it after the day links and before the
        /// time models.
        /// </summary>
        public ResponseTypes DeleteAllDayModels(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllDayModels");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllDayModels();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllDayModels");
            }
            return result;
        }




        #endregion








        #region SmartkeyTag Members

        /// <summary>
        /// Adds a smartkey tag record, serialized with ToString(true), under the AddSmartkeyTag
        /// lock.
        /// </summary>
        public ResponseTypes AddSmartkeyTag(UserSmartkeyTag smartkeyTag, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddSmartkeyTag");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddSmartkeyTag({0});", smartkeyTag.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddSmartkeyTag");
            }
            return result;
        }



        /// <summary>
        /// Replaces a smartkey tag record with its full serialized form under the ModifySmartkeyTag
        /// lock.
        /// </summary>
        public ResponseTypes ModifySmartkeyTag(UserSmartkeyTag smartkeyTag, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifySmartkeyTag");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifySmartkeyTag({0});", smartkeyTag.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifySmartkeyTag");
            }
            return result;
        }




        /// <summary>
        /// Tags of one user, selected by quoted Base64 user GUID, one UserSmartkeyTag per row.
        /// </summary>
        public List<UserSmartkeyTag> GetSmartkeyTagsForUser(Guid userGuid)
        {
            string response = this.Send(String.Format("GetSmartkeyTagsForUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
            List<UserSmartkeyTag> smartkeyTags = new List<UserSmartkeyTag>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserSmartkeyTag smartkeyTag = new UserSmartkeyTag();
                    smartkeyTag.FromString(rows[i]);
                    smartkeyTags.Add(smartkeyTag);
                }
            }
            return smartkeyTags;
        }


        /// <summary>
        /// Reverse lookup by tag number. The number is sent between quotes exactly as given, with
        /// no Base64 step. It returns null for an empty or non-Data reply, and otherwise parses the
        /// whole reply as one record.
        /// </summary>
        public UserSmartkeyTag GetUserForSmartkeyTag(string smarkeyTagNumber)
        {
            string response = this.Send(String.Format("GetUserForSmartkeyTag(\"{0}\");", smarkeyTagNumber));
            UserSmartkeyTag smartkeyTag = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                smartkeyTag = new UserSmartkeyTag();
                smartkeyTag.FromString(response);
            }
            return smartkeyTag;
        }



        /// <summary>
        /// Every tag with its user, one row each, in reply order.
        /// </summary>
        public List<UserSmartkeyTag> GetAllSmartkeyTagsAndUsers()
        {
            string response = this.Send(String.Format("GetAllSmartkeyTagsAndUsers();"));
            List<UserSmartkeyTag> smartkeyTags = new List<UserSmartkeyTag>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserSmartkeyTag smartkeyTag = new UserSmartkeyTag();
                    smartkeyTag.FromString(rows[i]);
                    smartkeyTags.Add(smartkeyTag);
                }
            }
            return smartkeyTags;
        }





        /// <summary>
        /// Tag to user rows changed since timestamp, in the shared quoted seconds-precision format.
        /// </summary>
        public List<UserSmartkeyTag> GetModifiedSmartkeyTagsAndUsers(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedSmartkeyTagsAndUsers(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<UserSmartkeyTag> smartkeyTags = new List<UserSmartkeyTag>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserSmartkeyTag smartkeyTag = new UserSmartkeyTag();
                    smartkeyTag.FromString(rows[i]);
                    smartkeyTags.Add(smartkeyTag);
                }
            }
            return smartkeyTags;
        }






        /// <summary>
        /// Deletes one tag record by its own GUID under the DeleteSmartkeyTag lock.
        /// </summary>
        public ResponseTypes DeleteSmartkeyTag(Guid smartkeyTagGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteSmartkeyTag");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteSmartkeyTag(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyTagGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteSmartkeyTag");
            }
            return result;
        }




        /// <summary>
        /// Removes a tag from a user by the pair user GUID (Base64, quoted) and tag number (quoted
        /// as given). The other fields of the assignment are not sent.
        /// </summary>
        public ResponseTypes DeleteSmartkeyTagFromUser(UserSmartkeyTag assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteSmartkeyTagFromUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteSmartkeyTagFromUser(\"{0}\",\"{1}\");", Base64Encoder.ConvertGuidToBase64(assignment.UserGuid), assignment.SmartkeyTagNumber));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteSmartkeyTagFromUser");
            }
            return result;
        }




        /// <summary>
        /// Deletes every tag of one user, selected by quoted Base64 GUID, in a single command.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyTagsFromUser(Guid userGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllSmartkeyTagsFromUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllSmartkeyTagsFromUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllSmartkeyTagsFromUser");
            }
            return result;
        }



        /// <summary>
        /// Clears all smartkey tags. WipeSmartkeyGroup runs it first, and WipeUsersGroup runs it
        /// just before DeleteAllUsers.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyTags(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllSmartkeyTags");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllSmartkeyTags();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllSmartkeyTags");
            }
            return result;
        }

        #endregion




        #region SmartkeyDevice Members

        /// <summary>
        /// Adds a smartkey device as ToString(true) under the AddSmartkeyDevice lock.
        /// </summary>
        public ResponseTypes AddSmartkeyDevice(SmartkeyDevice smartkeyDevice, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddSmartkeyDevice");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddSmartkeyDevice({0});", smartkeyDevice.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddSmartkeyDevice");
            }
            return result;
        }



        /// <summary>
        /// Replaces a smartkey device with its full serialized form under the ModifySmartkeyDevice
        /// lock.
        /// </summary>
        public ResponseTypes ModifySmartkeyDevice(SmartkeyDevice smartkeyDevice, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifySmartkeyDevice");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifySmartkeyDevice({0});", smartkeyDevice.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifySmartkeyDevice");
            }
            return result;
        }



        /// <summary>
        /// One smartkey device by quoted Base64 GUID, or null for an empty or non-Data reply.
        /// </summary>
        public SmartkeyDevice GetSmartkeyDevice(Guid smartkeyDeviceGuid)
        {
            string response = this.Send(String.Format("GetSmartkeyDevice(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyDeviceGuid)));
            SmartkeyDevice smartkeyDevice = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                smartkeyDevice = new SmartkeyDevice();
                smartkeyDevice.FromString(response);
            }
            return smartkeyDevice;
        }



        /// <summary>
        /// Every smartkey device, one per 0x05-separated row.
        /// </summary>
        public List<SmartkeyDevice> GetAllSmartkeyDevices()
        {
            string response = this.Send(String.Format("GetAllSmartkeyDevices();"));
            List<SmartkeyDevice> smartkeyDevices = new List<SmartkeyDevice>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SmartkeyDevice smartkeyDevice = new SmartkeyDevice();
                    smartkeyDevice.FromString(rows[i]);
                    smartkeyDevices.Add(smartkeyDevice);
                }
            }
            return smartkeyDevices;
        }




        /// <summary>
        /// Smartkey devices changed since timestamp, parsed as in GetAllSmartkeyDevices.
        /// </summary>
        public List<SmartkeyDevice> GetModifiedSmartkeyDevices(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedSmartkeyDevices(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<SmartkeyDevice> smartkeyDevices = new List<SmartkeyDevice>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SmartkeyDevice smartkeyDevice = new SmartkeyDevice();
                    smartkeyDevice.FromString(rows[i]);
                    smartkeyDevices.Add(smartkeyDevice);
                }
            }
            return smartkeyDevices;
        }



        /// <summary>
        /// Deletes one smartkey device by GUID under the DeleteSmartkeyDevice lock.
        /// </summary>
        public ResponseTypes DeleteSmartkeyDevice(Guid smartkeyDeviceGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteSmartkeyDevice");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteSmartkeyDevice(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyDeviceGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteSmartkeyDevice");
            }
            return result;
        }




        /// <summary>
        /// Clears all smartkey devices. WipeSmartkeyGroup runs it after the tags, and
        /// WipeAreasGroup runs it just before DeleteAllAreas.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyDevices(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllSmartkeyDevices");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllSmartkeyDevices();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllSmartkeyDevices");
            }
            return result;
        }



        #endregion




        #region SmartkeyDeviceType Members

        /// <summary>
        /// Adds a device type as ToString(true) under the AddSmartkeyDeviceType lock.
        /// </summary>
        public ResponseTypes AddSmartkeyDeviceType(SmartkeyDeviceType smartkeyDeviceType, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddSmartkeyDeviceType");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddSmartkeyDeviceType({0});", smartkeyDeviceType.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddSmartkeyDeviceType");
            }
            return result;
        }



        /// <summary>
        /// Replaces a device type with its full serialized form under the ModifySmartkeyDeviceType
        /// lock.
        /// </summary>
        public ResponseTypes ModifySmartkeyDeviceType(SmartkeyDeviceType smartkeyDeviceType, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifySmartkeyDeviceType");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifySmartkeyDeviceType({0});", smartkeyDeviceType.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifySmartkeyDeviceType");
            }
            return result;
        }




        /// <summary>
        /// Every device type, one per row. This region offers no single-item lookup by GUID.
        /// </summary>
        public List<SmartkeyDeviceType> GetAllSmartkeyDeviceTypes()
        {
            string response = this.Send(String.Format("GetAllSmartkeyDeviceTypes();"));
            List<SmartkeyDeviceType> smartkeyDeviceTypes = new List<SmartkeyDeviceType>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SmartkeyDeviceType smartkeyDeviceType = new SmartkeyDeviceType();
                    smartkeyDeviceType.FromString(rows[i]);
                    smartkeyDeviceTypes.Add(smartkeyDeviceType);
                }
            }
            return smartkeyDeviceTypes;
        }


        /// <summary>
        /// Device types changed since timestamp, in the shared quoted format.
        /// </summary>
        public List<SmartkeyDeviceType> GetModifiedSmartkeyDeviceTypes(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedSmartkeyDeviceTypes(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<SmartkeyDeviceType> smartkeyDeviceTypes = new List<SmartkeyDeviceType>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SmartkeyDeviceType smartkeyDeviceType = new SmartkeyDeviceType();
                    smartkeyDeviceType.FromString(rows[i]);
                    smartkeyDeviceTypes.Add(smartkeyDeviceType);
                }
            }
            return smartkeyDeviceTypes;
        }



        /// <summary>
        /// Deletes one device type by quoted Base64 GUID under the DeleteSmartkeyDeviceType lock.
        /// </summary>
        public ResponseTypes DeleteSmartkeyDeviceType(Guid deviceTypeGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteSmartkeyDeviceType");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteSmartkeyDeviceType(\"{0}\");", Base64Encoder.ConvertGuidToBase64(deviceTypeGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteSmartkeyDeviceType");
            }
            return result;
        }



        /// <summary>
        /// Clears all device types. WipeSmartkeyGroup runs it right after DeleteAllSmartkeyDevices.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyDeviceTypes(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllSmartkeyDeviceTypes");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllSmartkeyDeviceTypes();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllSmartkeyDeviceTypes");
            }
            return result;
        }

        #endregion




        #region SmartkeyUserPermission Members

        /// <summary>
        /// Adds a smartkey user permission as ToString(true) under the AddSmartkeyUserPermission
        /// lock.
        /// </summary>
        public ResponseTypes AddSmartkeyUserPermission(SmartkeyUserPermission smartkeyUserPermission, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddSmartkeyUserPermission");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddSmartkeyUserPermission({0});", smartkeyUserPermission.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddSmartkeyUserPermission");
            }
            return result;
        }



        /// <summary>
        /// Replaces a smartkey user permission with its full serialized form under its modify lock.
        /// </summary>
        public ResponseTypes ModifySmartkeyUserPermission(SmartkeyUserPermission smartkeyUserPermission, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifySmartkeyUserPermission");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifySmartkeyUserPermission({0});", smartkeyUserPermission.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifySmartkeyUserPermission");
            }
            return result;
        }



        /// <summary>
        /// One smartkey user permission by quoted Base64 GUID, or null for an empty or non-Data
        /// reply.
        /// </summary>
        public SmartkeyUserPermission GetSmartkeyUserPermission(Guid smartkeyUserPermissionGuid)
        {
            string response = this.Send(String.Format("GetSmartkeyUserPermission(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyUserPermissionGuid)));
            SmartkeyUserPermission smartkeyUserPermission = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                smartkeyUserPermission = new SmartkeyUserPermission();
                smartkeyUserPermission.FromString(response);
            }
            return smartkeyUserPermission;
        }



        /// <summary>
        /// Every smartkey user permission, one per row, in reply order.
        /// </summary>
        public List<SmartkeyUserPermission> GetAllSmartkeyUserPermissions()
        {
            string response = this.Send(String.Format("GetAllSmartkeyUserPermissions();"));
            List<SmartkeyUserPermission> smartkeyUserPermissions = new List<SmartkeyUserPermission>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SmartkeyUserPermission smartkeyUserPermission = new SmartkeyUserPermission();
                    smartkeyUserPermission.FromString(rows[i]);
                    smartkeyUserPermissions.Add(smartkeyUserPermission);
                }
            }
            return smartkeyUserPermissions;
        }



        /// <summary>
        /// Smartkey user permissions changed since timestamp, parsed as in
        /// GetAllSmartkeyUserPermissions.
        /// </summary>
        public List<SmartkeyUserPermission> GetModifiedSmartkeyUserPermissions(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedSmartkeyUserPermissions(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<SmartkeyUserPermission> smartkeyUserPermissions = new List<SmartkeyUserPermission>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SmartkeyUserPermission smartkeyUserPermission = new SmartkeyUserPermission();
                    smartkeyUserPermission.FromString(rows[i]);
                    smartkeyUserPermissions.Add(smartkeyUserPermission);
                }
            }
            return smartkeyUserPermissions;
        }



        /// <summary>
        /// Deletes one smartkey user permission by GUID. Its user and area links have their own
        /// delete calls below.
        /// </summary>
        public ResponseTypes DeleteSmartkeyUserPermission(Guid smartkeyUserPermissionGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteSmartkeyUserPermission");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteSmartkeyUserPermission(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyUserPermissionGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteSmartkeyUserPermission");
            }
            return result;
        }



        /// <summary>
        /// Clears all smartkey user permissions. WipeSmartkeyGroup runs it after both of its link
        /// tables are cleared; WipeAreasGroup runs it without clearing them first.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyUserPermissions(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllSmartkeyUserPermissions");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllSmartkeyUserPermissions();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllSmartkeyUserPermissions");
            }
            return result;
        }

        #endregion




        #region UserSmartkeyPermission Members

        /// <summary>
        /// Links a smartkey permission to a user, with the assignment serialized by ToString(true),
        /// under its own lock.
        /// </summary>
        public ResponseTypes AssignSmartkeyPermissionToUser(UserSmartkeyPermission assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AssignSmartkeyPermissionToUser");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AssignSmartkeyPermissionToUser({0});", assignment.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AssignSmartkeyPermissionToUser");
            }
            return result;
        }




        /// <summary>
        /// Permission links of one user, selected by quoted Base64 GUID, one UserSmartkeyPermission
        /// per row.
        /// </summary>
        public List<UserSmartkeyPermission> GetSmartkeyPermissionsAssignedToUser(Guid userGuid)
        {
            string response = this.Send(String.Format("GetSmartkeyPermissionsAssignedToUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
            List<UserSmartkeyPermission> assignments = new List<UserSmartkeyPermission>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserSmartkeyPermission assignment = new UserSmartkeyPermission();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// User links of one smartkey permission, selected by its GUID; the row type is the same as
        /// in GetSmartkeyPermissionsAssignedToUser.
        /// </summary>
        public List<UserSmartkeyPermission> GetUsersAssignedToSmartkeyPermission(Guid smartkeyUserPermissionGuid)
        {
            string response = this.Send(String.Format("GetUsersAssignedToSmartkeyPermission(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyUserPermissionGuid)));
            List<UserSmartkeyPermission> assignments = new List<UserSmartkeyPermission>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserSmartkeyPermission assignment = new UserSmartkeyPermission();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Every smartkey permission to user link, in reply order.
        /// </summary>
        public List<UserSmartkeyPermission> GetAllSmartkeyPermissionsToUserAssignments()
        {
            string response = this.Send(String.Format("GetAllSmartkeyPermissionsToUserAssignments();"));
            List<UserSmartkeyPermission> assignments = new List<UserSmartkeyPermission>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserSmartkeyPermission assignment = new UserSmartkeyPermission();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }



        /// <summary>
        /// Smartkey permission to user links changed since timestamp, in the shared quoted format.
        /// </summary>
        public List<UserSmartkeyPermission> GetModifiedSmartkeyPermissionsToUserAssignments(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedSmartkeyPermissionsToUserAssignments(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<UserSmartkeyPermission> assignments = new List<UserSmartkeyPermission>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserSmartkeyPermission assignment = new UserSmartkeyPermission();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Deletes one user link by sending the full ToString(true) text of the assignment.
        /// </summary>
        public ResponseTypes DeleteSmartkeyPermissionToUserAssignment(UserSmartkeyPermission assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteSmartkeyPermissionToUserAssignment");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteSmartkeyPermissionToUserAssignment({0});", assignment.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteSmartkeyPermissionToUserAssignment");
            }
            return result;
        }




        /// <summary>
        /// Clears every smartkey permission to user link. Both WipeSmartkeyGroup and WipeUsersGroup
        /// call it.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyPermissionToUserAssignments(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllSmartkeyPermissionToUserAssignments");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllSmartkeyPermissionToUserAssignments();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllSmartkeyPermissionToUserAssignments");
            }
            return result;
        }




        #endregion




        #region SKUserPermissionArea Members

        /// <summary>
        /// Links a smartkey permission to an area, with the assignment serialized by
        /// ToString(true), under its own lock.
        /// </summary>
        public ResponseTypes AssignSmartkeyPermissionToArea(SKUserPermissionArea assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AssignSmartkeyPermissionToArea");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AssignSmartkeyPermissionToArea({0});", assignment.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AssignSmartkeyPermissionToArea");
            }
            return result;
        }




        /// <summary>
        /// Permission links of one area. The area string is quoted as given, not Base64-encoded as
        /// GUIDs are.
        /// </summary>
        public List<SKUserPermissionArea> GetSmartkeyPermissionsAssignedToArea(string areaSiid)
        {
            string response = this.Send(String.Format("GetSmartkeyPermissionsAssignedToArea(\"{0}\");", areaSiid));
            List<SKUserPermissionArea> assignments = new List<SKUserPermissionArea>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SKUserPermissionArea assignment = new SKUserPermissionArea();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Area links of one smartkey permission, selected by quoted Base64 GUID, one
        /// SKUserPermissionArea per row.
        /// </summary>
        public List<SKUserPermissionArea> GetAreasAssignedToSmartkeyPermission(Guid smartkeyUserPermissionGuid)
        {
            string response = this.Send(String.Format("GetAreasAssignedToSmartkeyPermission(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyUserPermissionGuid)));
            List<SKUserPermissionArea> assignments = new List<SKUserPermissionArea>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SKUserPermissionArea assignment = new SKUserPermissionArea();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Every smartkey permission to area link, one per row.
        /// </summary>
        public List<SKUserPermissionArea> GetAllSmartkeyPermissionToAreaAssignments()
        {
            string response = this.Send(String.Format("GetAllSmartkeyPermissionToAreaAssignments();"));
            List<SKUserPermissionArea> assignments = new List<SKUserPermissionArea>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SKUserPermissionArea assignment = new SKUserPermissionArea();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }



        /// <summary>
        /// Smartkey permission to area links changed since timestamp, parsed as in
        /// GetAllSmartkeyPermissionToAreaAssignments.
        /// </summary>
        public List<SKUserPermissionArea> GetModifiedSmartkeyPermissionToAreaAssignments(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedSmartkeyPermissionToAreaAssignments(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<SKUserPermissionArea> assignments = new List<SKUserPermissionArea>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SKUserPermissionArea assignment = new SKUserPermissionArea();
                    assignment.FromString(rows[i]);
                    assignments.Add(assignment);
                }
            }
            return assignments;
        }




        /// <summary>
        /// Deletes one area link by sending the full serialized assignment under its own lock.
        /// </summary>
        public ResponseTypes DeleteSmartkeyPermissionToAreaAssignment(SKUserPermissionArea assignment, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteSmartkeyPermissionToAreaAssignment");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteSmartkeyPermissionToAreaAssignment({0});", assignment.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteSmartkeyPermissionToAreaAssignment");
            }
            return result;
        }




        /// <summary>
        /// Clears every smartkey permission to area link. WipeSmartkeyGroup and WipeUsersGroup both
        /// call it.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyPermissionToAreaAssignments(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllSmartkeyPermissionToAreaAssignments");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllSmartkeyPermissionToAreaAssignments();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllSmartkeyPermissionToAreaAssignments");
            }
            return result;
        }



        #endregion








        #region SmartkeyTimeGroup Members

        /// <summary>
        /// Adds a smartkey time group as ToString(true) under the AddSmartkeyTimeGroup lock.
        /// </summary>
        public ResponseTypes AddSmartkeyTimeGroup(SmartkeyTimeGroup smartkeyTimeGroup, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddSmartkeyTimeGroup");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddSmartkeyTimeGroup({0});", smartkeyTimeGroup.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddSmartkeyTimeGroup");
            }
            return result;
        }



        /// <summary>
        /// Replaces a smartkey time group with its full serialized form under its modify lock.
        /// </summary>
        public ResponseTypes ModifySmartkeyTimeGroup(SmartkeyTimeGroup smartkeyTimeGroup, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifySmartkeyTimeGroup");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifySmartkeyTimeGroup({0});", smartkeyTimeGroup.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifySmartkeyTimeGroup");
            }
            return result;
        }



        /// <summary>
        /// One smartkey time group by quoted Base64 GUID, or null for an empty or non-Data reply.
        /// </summary>
        public SmartkeyTimeGroup GetSmartkeyTimeGroup(Guid smartkeyTimeGroupGuid)
        {
            string response = this.Send(String.Format("GetSmartkeyTimeGroup(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyTimeGroupGuid)));
            SmartkeyTimeGroup smartkeyTimeGroup = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                smartkeyTimeGroup = new SmartkeyTimeGroup();
                smartkeyTimeGroup.FromString(response);
            }
            return smartkeyTimeGroup;
        }




        /// <summary>
        /// Every smartkey time group, one per row, in reply order.
        /// </summary>
        public List<SmartkeyTimeGroup> GetAllSmartkeyTimeGroups()
        {
            string response = this.Send(String.Format("GetAllSmartkeyTimeGroups();"));
            List<SmartkeyTimeGroup> smartkeyTimeGroups = new List<SmartkeyTimeGroup>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SmartkeyTimeGroup smartkeyTimeGroup = new SmartkeyTimeGroup();
                    smartkeyTimeGroup.FromString(rows[i]);
                    smartkeyTimeGroups.Add(smartkeyTimeGroup);
                }
            }
            return smartkeyTimeGroups;
        }




        /// <summary>
        /// Smartkey time groups changed since timestamp, in the shared quoted format.
        /// </summary>
        public List<SmartkeyTimeGroup> GetModifiedSmartkeyTimeGroups(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedSmartkeyTimeGroups(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<SmartkeyTimeGroup> smartkeyTimeGroups = new List<SmartkeyTimeGroup>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    SmartkeyTimeGroup smartkeyTimeGroup = new SmartkeyTimeGroup();
                    smartkeyTimeGroup.FromString(rows[i]);
                    smartkeyTimeGroups.Add(smartkeyTimeGroup);
                }
            }
            return smartkeyTimeGroups;
        }



        /// <summary>
        /// Deletes one smartkey time group by GUID under the DeleteSmartkeyTimeGroup lock.
        /// </summary>
        public ResponseTypes DeleteSmartkeyTimeGroup(Guid smartkeyTimeGroupGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteSmartkeyTimeGroup");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteSmartkeyTimeGroup(\"{0}\");", Base64Encoder.ConvertGuidToBase64(smartkeyTimeGroupGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteSmartkeyTimeGroup");
            }
            return result;
        }




        /// <summary>
        /// Clears all smartkey time groups. WipeSmartkeyGroup runs it last, so the result of that
        /// wipe is the result of this call.
        /// </summary>
        public ResponseTypes DeleteAllSmartkeyTimeGroups(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllSmartkeyTimeGroups");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllSmartkeyTimeGroups();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllSmartkeyTimeGroups");
            }
            return result;
        }

        #endregion




        #region Area Members

        /// <summary>
        /// Adds an area as ToString(true) under the AddArea lock. This region has no modify call
        /// and no single-item lookup.
        /// </summary>
        public ResponseTypes AddArea(Area area, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddArea");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddArea({0});", area.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddArea");
            }
            return result;
        }




        /// <summary>
        /// Every area, one per 0x05-separated row. An empty or non-Data reply gives an empty list.
        /// </summary>
        public List<Area> GetAllAreas()
        {
            string response = this.Send(String.Format("GetAllAreas();"));
            List<Area> areas = new List<Area>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Area area = new Area();
                    area.FromString(rows[i]);
                    areas.Add(area);
                }
            }
            return areas;
        }




        /// <summary>
        /// Areas changed since timestamp, parsed as in GetAllAreas.
        /// </summary>
        public List<Area> GetModifiedAreas(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedAreas(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<Area> areas = new List<Area>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Area area = new Area();
                    area.FromString(rows[i]);
                    areas.Add(area);
                }
            }
            return areas;
        }




        /// <summary>
        /// Deletes one area by its quoted Base64 GUID, whereas the area-filtered reads elsewhere
        /// take a plain area string.
        /// </summary>
        public ResponseTypes DeleteArea(Guid areaGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteArea");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteArea(\"{0}\");", Base64Encoder.ConvertGuidToBase64(areaGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteArea");
            }
            return result;
        }




        /// <summary>
        /// Clears all areas. WipeAreasGroup runs it last, after the tables that refer to areas.
        /// </summary>
        public ResponseTypes DeleteAllAreas(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllAreas");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllAreas();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllAreas");
            }
            return result;
        }



        #endregion




        #region Language Members

        /// <summary>
        /// Adds a language as ToString(true) under the AddLanguage lock.
        /// </summary>
        public ResponseTypes AddLanguage(Language language, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddLanguage");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddLanguage({0});", language.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddLanguage");
            }
            return result;
        }



        /// <summary>
        /// Changes only the ISO code of a language: it sends the Base64 GUID and the new ISOCode,
        /// both quoted, with ISOCode inserted as given.
        /// </summary>
        public ResponseTypes ModifyLanguageISOCode(Language language, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyLanguageISOCode");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyLanguageISOCode(\"{0}\",\"{1}\");", Base64Encoder.ConvertGuidToBase64(language.Guid), language.ISOCode));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyLanguageISOCode");
            }
            return result;
        }


        /// <summary>
        /// Changes only the language name: it sends the Base64 GUID and LanguageName, both quoted,
        /// with the name inserted as given.
        /// </summary>
        public ResponseTypes ModifyISOCodeLanguageName(Language language, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyISOCodeLanguageName");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyISOCodeLanguageName(\"{0}\",\"{1}\");", Base64Encoder.ConvertGuidToBase64(language.Guid), language.LanguageName));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyISOCodeLanguageName");
            }
            return result;
        }




        /// <summary>
        /// Every language, one per row, in reply order.
        /// </summary>
        public List<Language> GetAllLanguages()
        {
            string response = this.Send(String.Format("GetAllLanguages();"));
            List<Language> languages = new List<Language>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Language language = new Language();
                    language.FromString(rows[i]);
                    languages.Add(language);
                }
            }
            return languages;
        }




        /// <summary>
        /// Languages changed since timestamp, in the shared quoted seconds-precision format.
        /// </summary>
        public List<Language> GetModifiedLanguages(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedLanguages(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<Language> languages = new List<Language>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    Language language = new Language();
                    language.FromString(rows[i]);
                    languages.Add(language);
                }
            }
            return languages;
        }




        /// <summary>
        /// Deletes languages selected by name, which is sent quoted as given rather than by GUID.
        /// </summary>
        public ResponseTypes DeleteLanguageByName(string name, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteLanguageByName");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteLanguageByName(\"{0}\");", name));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteLanguageByName");
            }
            return result;
        }


        /// <summary>
        /// Deletes languages selected by ISO code, which is quoted as given, under its own lock.
        /// </summary>
        public ResponseTypes DeleteLanguageByISOCode(string isoCode, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteLanguageByISOCode");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteLanguageByISOCode(\"{0}\");", isoCode));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteLanguageByISOCode");
            }
            return result;
        }




        /// <summary>
        /// Clears all languages. WipeLanguagesGroup runs it only after WipeUsersGroup has removed
        /// the users.
        /// </summary>
        public ResponseTypes DeleteAllLanguages(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllLanguages");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllLanguages();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllLanguages");
            }
            return result;
        }




        /// <summary>
        /// Users tied to one language, selected by its ISO code string. Each row becomes a
        /// UserLanguage, not a full User.
        /// </summary>
        public List<UserLanguage> GetUsersUsingLanguage(string isoCode)
        {
            string response = this.Send(String.Format("GetUsersUsingLanguage(\"{0}\");", isoCode));
            List<UserLanguage> users = new List<UserLanguage>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    UserLanguage user = new UserLanguage();
                    user.FromString(rows[i]);
                    users.Add(user);
                }
            }
            return users;
        }




        #endregion




        #region AreaActionCount Members

        /// <summary>
        /// Adds an area action count record as ToString(true) under the AddAreaActionCount lock.
        /// </summary>
        public ResponseTypes AddAreaActionCount(AreaActionCount areaActionCount, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddAreaActionCount");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddAreaActionCount({0});", areaActionCount.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddAreaActionCount");
            }
            return result;
        }



        /// <summary>
        /// Replaces an area action count record with its full serialized form under its modify
        /// lock.
        /// </summary>
        public ResponseTypes ModifyAreaActionCount(AreaActionCount areaActionCount, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyAreaActionCount");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyAreaActionCount({0});", areaActionCount.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyAreaActionCount");
            }
            return result;
        }



        /// <summary>
        /// Action count rows of one user, selected by quoted Base64 GUID.
        /// </summary>
        public List<AreaActionCount> GetAreaActionCountsForUser(Guid userGuid)
        {
            string response = this.Send(String.Format("GetAreaActionCountsForUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
            List<AreaActionCount> areaActionCounts = new List<AreaActionCount>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaActionCount areaActionCount = new AreaActionCount();
                    areaActionCount.FromString(rows[i]);
                    areaActionCounts.Add(areaActionCount);
                }
            }
            return areaActionCounts;
        }




        /// <summary>
        /// Action count rows of one area, selected by a plain string quoted as given.
        /// </summary>
        public List<AreaActionCount> GetAreaActionCountsForArea(string areaSIID)
        {
            string response = this.Send(String.Format("GetAreaActionCountsForArea(\"{0}\");", areaSIID));
            List<AreaActionCount> areaActionCounts = new List<AreaActionCount>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaActionCount areaActionCount = new AreaActionCount();
                    areaActionCount.FromString(rows[i]);
                    areaActionCounts.Add(areaActionCount);
                }
            }
            return areaActionCounts;
        }




        /// <summary>
        /// Every area action count row, in reply order.
        /// </summary>
        public List<AreaActionCount> GetAllAreaActionCounts()
        {
            string response = this.Send(String.Format("GetAllAreaActionCounts();"));
            List<AreaActionCount> areaActionCounts = new List<AreaActionCount>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaActionCount areaActionCount = new AreaActionCount();
                    areaActionCount.FromString(rows[i]);
                    areaActionCounts.Add(areaActionCount);
                }
            }
            return areaActionCounts;
        }





        /// <summary>
        /// Area action counts changed since timestamp, parsed as in GetAllAreaActionCounts.
        /// </summary>
        public List<AreaActionCount> GetModifiedAreaActionCounts(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedAreaActionCounts(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<AreaActionCount> areaActionCounts = new List<AreaActionCount>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaActionCount areaActionCount = new AreaActionCount();
                    areaActionCount.FromString(rows[i]);
                    areaActionCounts.Add(areaActionCount);
                }
            }
            return areaActionCounts;
        }




        /// <summary>
        /// Deletes the area action count record with the given GUID under the
        /// DeleteAreaActionCounts lock.
        /// </summary>
        public ResponseTypes DeleteAreaActionCounts(Guid areaActionCountGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAreaActionCounts");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAreaActionCounts(\"{0}\");", Base64Encoder.ConvertGuidToBase64(areaActionCountGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAreaActionCounts");
            }
            return result;
        }




        /// <summary>
        /// Clears all area action counts. Both WipeUsersGroup and WipeAreasGroup call it.
        /// </summary>
        public ResponseTypes DeleteAllAreaActionCounts(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllAreaActionCounts");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllAreaActionCounts();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllAreaActionCounts");
            }
            return result;
        }




        #endregion




        #region BlocklockUserData Members

        /// <summary>
        /// Adds a blocklock user record as ToString(true) under the AddBlocklockUserData lock.
        /// </summary>
        public ResponseTypes AddBlocklockUserData(BlockLockUserData blocklockUserData, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddBlocklockUserData");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddBlocklockUserData({0});", blocklockUserData.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddBlocklockUserData");
            }
            return result;
        }




        /// <summary>
        /// Replaces a blocklock user record with its full serialized form under its modify lock.
        /// </summary>
        public ResponseTypes ModifyBlocklockUserData(BlockLockUserData blocklockUserData, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyBlocklockUserData");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyBlocklockUserData({0});", blocklockUserData.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyBlocklockUserData");
            }
            return result;
        }




        /// <summary>
        /// Blocklock user rows of one area, selected by a plain string quoted as given.
        /// </summary>
        public List<BlockLockUserData> GetBlocklockUsersForArea(string areaSIID)
        {
            string response = this.Send(String.Format("GetBlocklockUsersForArea(\"{0}\");", areaSIID));
            List<BlockLockUserData> blocklockUsers = new List<BlockLockUserData>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    BlockLockUserData blocklockUser = new BlockLockUserData();
                    blocklockUser.FromString(rows[i]);
                    blocklockUsers.Add(blocklockUser);
                }
            }
            return blocklockUsers;
        }



        /// <summary>
        /// Asks for a count instead of rows, and reads the whole reply as one integer.
        /// </summary>
        public int GetNumberOfBlocklockUsersForArea(string areaSIID)
        {
            string response = this.Send(String.Format("GetNumberOfBlocklockUsersForArea(\"{0}\");", areaSIID));
            int numberOfUsers = 0;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                // TryParse leaves numberOfUsers at 0 when the reply is not a plain integer: "12"
                // gives 12, while "12 users" gives 0. The value 0 therefore covers an empty reply,
                // a non-Data reply and a parse failure, besides a true count of zero.
                Int32.TryParse(response, out numberOfUsers);
            }
            return numberOfUsers;
        }



        /// <summary>
        /// Blocklock rows of one user, selected by quoted Base64 GUID, in the same
        /// BlockLockUserData row type as the per-area read.
        /// </summary>
        public List<BlockLockUserData> GetBlocklockAreaForUser(Guid userGuid)
        {
            string response = this.Send(String.Format("GetBlocklockAreaForUser(\"{0}\");", Base64Encoder.ConvertGuidToBase64(userGuid)));
            List<BlockLockUserData> blocklockAreas = new List<BlockLockUserData>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    BlockLockUserData blocklockArea = new BlockLockUserData();
                    blocklockArea.FromString(rows[i]);
                    blocklockAreas.Add(blocklockArea);
                }
            }
            return blocklockAreas;
        }



        /// <summary>
        /// Blocklock user rows changed since timestamp, in the shared quoted format.
        /// </summary>
        public List<BlockLockUserData> GetModifiedBlocklockUserData(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedBlocklockUserData(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<BlockLockUserData> blocklockUsers = new List<BlockLockUserData>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    BlockLockUserData blocklockUser = new BlockLockUserData();
                    blocklockUser.FromString(rows[i]);
                    blocklockUsers.Add(blocklockUser);
                }
            }
            return blocklockUsers;
        }



        /// <summary>
        /// Every blocklock user row, in reply order.
        /// </summary>
        public List<BlockLockUserData> GetAllBlocklockUserData()
        {
            string response = this.Send(String.Format("GetAllBlocklockUserData();"));
            List<BlockLockUserData> blocklockUsers = new List<BlockLockUserData>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    BlockLockUserData blocklockUser = new BlockLockUserData();
                    blocklockUser.FromString(rows[i]);
                    blocklockUsers.Add(blocklockUser);
                }
            }
            return blocklockUsers;
        }




        /// <summary>
        /// Deletes one blocklock user record by GUID under the DeleteBlocklockUserData lock.
        /// </summary>
        public ResponseTypes DeleteBlocklockUserData(Guid blocklockUserGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteBlocklockUserData");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteBlocklockUserData(\"{0}\");", Base64Encoder.ConvertGuidToBase64(blocklockUserGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteBlocklockUserData");
            }
            return result;
        }



        /// <summary>
        /// Clears all blocklock user data. WipeUsersGroup runs it before the passcodes and the
        /// users.
        /// </summary>
        public ResponseTypes DeleteAllBlocklockUserData(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllBlocklockUserData");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllBlocklockUserData();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllBlocklockUserData");
            }
            return result;
        }

        #endregion




        #region Wipe user database

        /// <summary>
        /// A single ResetUserDatabase(); command under its own lock. Unlike the Wipe methods, it
        /// does not call the DeleteAll methods one by one.
        /// </summary>
        public ResponseTypes ResetUserDatabase(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ResetUserDatabase");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ResetUserDatabase();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ResetUserDatabase");
            }
            return result;
        }





        /// <summary>
        /// Under the WipeTimeModelGroup lock, runs eight DeleteAll calls, and each of them calls
        /// LockDatabase and UnlockDatabase again with the same key under its own label. Link tables
        /// go before the records they join, and time models go last.
        /// </summary>
        public ResponseTypes WipeTimeModelGroup(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "WipeTimeModelGroup");
            if (result == ResponseTypes.Success)
            {
                // Each assignment replaces result, so only the final step's outcome
                // (DeleteAllTimeModels) is returned. A failed earlier step does not stop the steps
                // after it.
                result = this.DeleteAllAreaTimeModelToAccessProfileAssignments(lockKey);
                result = this.DeleteAllAreaToAreaTimeModelAssignments(lockKey);
                result = this.DeleteAllAreaTimeModels(lockKey);
                result = this.DeleteAllTimeModelToHolidayAssignments(lockKey);
                result = this.DeleteAllHolidays(lockKey);
                result = this.DeleteAllDayToTimeModelAssignments(lockKey);
                result = this.DeleteAllDayModels(lockKey);
                result = this.DeleteAllTimeModels(lockKey);

                // The outer unlock comes after all inner unlocks, so the inner lock calls run
                // while the outer lock is still held.
                this.UnlockDatabase(lockKey, "WipeTimeModelGroup");
            }
            return result;
        }




        /// <summary>
        /// Six DeleteAll steps under the WipePermissionsGroup lock. Area time models and their
        /// links are cleared here as well as in WipeTimeModelGroup, then access profiles, allowed
        /// operations and user to profile links. The returned value is the result of the last step
        /// only.
        /// </summary>
        public ResponseTypes WipePermissionsGroup(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "WipePermissionsGroup");
            if (result == ResponseTypes.Success)
            {
                result = this.DeleteAllAreaTimeModelToAccessProfileAssignments(lockKey);
                result = this.DeleteAllAreaToAreaTimeModelAssignments(lockKey);
                result = this.DeleteAllAreaTimeModels(lockKey);
                result = this.DeleteAllAccessProfiles(lockKey);
                result = this.DeleteAllAllowedOperations(lockKey);
                result = this.DeleteAllUserToAccessProfileAssignments(lockKey);

                this.UnlockDatabase(lockKey, "WipePermissionsGroup");
            }
            return result;
        }




        /// <summary>
        /// Seven DeleteAll steps under the WipeSmartkeyGroup lock: tags, devices, device types, the
        /// two permission link tables, permissions, then time groups. The result of
        /// DeleteAllSmartkeyTimeGroups is returned.
        /// </summary>
        public ResponseTypes WipeSmartkeyGroup(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "WipeSmartkeyGroup");
            if (result == ResponseTypes.Success)
            {
                result = this.DeleteAllSmartkeyTags(lockKey);
                result = this.DeleteAllSmartkeyDevices(lockKey);
                result = this.DeleteAllSmartkeyDeviceTypes(lockKey);
                result = this.DeleteAllSmartkeyPermissionToUserAssignments(lockKey);
                result = this.DeleteAllSmartkeyPermissionToAreaAssignments(lockKey);
                result = this.DeleteAllSmartkeyUserPermissions(lockKey);
                result = this.DeleteAllSmartkeyTimeGroups(lockKey);

                this.UnlockDatabase(lockKey, "WipeSmartkeyGroup");
            }
            return result;
        }




        /// <summary>
        /// Eight DeleteAll steps under the WipeUsersGroup lock. Every user-linked table goes first:
        /// profile links, smartkey links, blocklock data, passcodes, action counts and tags, and
        /// DeleteAllUsers runs last. Its result is what the method returns.
        /// </summary>
        public ResponseTypes WipeUsersGroup(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "WipeUsersGroup");
            if (result == ResponseTypes.Success)
            {
                result = this.DeleteAllUserToAccessProfileAssignments(lockKey);
                result = this.DeleteAllSmartkeyPermissionToUserAssignments(lockKey);
                result = this.DeleteAllSmartkeyPermissionToAreaAssignments(lockKey);
                result = this.DeleteAllBlocklockUserData(lockKey);
                result = this.DeleteAllPasscodes(lockKey);
                result = this.DeleteAllAreaActionCounts(lockKey);
                result = this.DeleteAllSmartkeyTags(lockKey);
                result = this.DeleteAllUsers(lockKey);

                this.UnlockDatabase(lockKey, "WipeUsersGroup");
            }
            return result;
        }




        /// <summary>
        /// Runs the whole WipeUsersGroup before DeleteAllLanguages, so users are gone before their
        /// languages. Called from WipeAll, this nests locks four deep with one key: WipeAll, this
        /// method, WipeUsersGroup, then each DeleteAll call.
        /// </summary>
        public ResponseTypes WipeLanguagesGroup(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "WipeLanguagesGroup");
            if (result == ResponseTypes.Success)
            {
                // This result is overwritten on the next line, so only the language deletion's
                // outcome is returned.
                result = this.WipeUsersGroup(lockKey);
                result = this.DeleteAllLanguages(lockKey);

                this.UnlockDatabase(lockKey, "WipeLanguagesGroup");
            }
            return result;
        }





        /// <summary>
        /// Six steps under the WipeAreasGroup lock, ending with DeleteAllAreas, whose result is
        /// returned. Area-linked tables (profile links, action counts, user profile links, smartkey
        /// permissions, devices) are cleared before the areas themselves.
        /// </summary>
        public ResponseTypes WipeAreasGroup(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "WipeAreasGroup");
            if (result == ResponseTypes.Success)
            {
                result = this.DeleteAllAreaTimeModelToAccessProfileAssignments(lockKey);
                result = this.DeleteAllAreaActionCounts(lockKey);
                result = this.DeleteAllUserToAccessProfileAssignments(lockKey);
                result = this.DeleteAllSmartkeyUserPermissions(lockKey);
                result = this.DeleteAllSmartkeyDevices(lockKey);
                result = this.DeleteAllAreas(lockKey);
                this.UnlockDatabase(lockKey, "WipeAreasGroup");
            }
            return result;
        }




        /// <summary>
        /// Runs the six group wipes in order under the WipeAll lock and returns only the result of
        /// WipeAreasGroup. The users group runs twice, once directly and once inside
        /// WipeLanguagesGroup, and several DeleteAll calls repeat across groups.
        /// </summary>
        public ResponseTypes WipeAll(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "WipeAll");
            if (result == ResponseTypes.Success)
            {
                result = this.WipeTimeModelGroup(lockKey);
                result = this.WipePermissionsGroup(lockKey);
                result = this.WipeSmartkeyGroup(lockKey);
                result = this.WipeUsersGroup(lockKey);
                result = this.WipeLanguagesGroup(lockKey);
                result = this.WipeAreasGroup(lockKey);

                this.UnlockDatabase(lockKey, "WipeAll");
            }
            return result;
        }



        #endregion




        #region KeyswitchDevice Members

        /// <summary>
        /// The method names say user, but the command and lock label sent are AddKeyswitchDevice.
        /// The record goes as ToString(true).
        /// </summary>
        public ResponseTypes AddKeyswitchDeviceUser(KeyswitchDeviceUser ksdUser, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddKeyswitchDevice");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddKeyswitchDevice({0});", ksdUser.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddKeyswitchDevice");
            }
            return result;
        }



        /// <summary>
        /// Sends ModifyKeyswitchDevice with the full serialized record under the lock label of the
        /// same name.
        /// </summary>
        public ResponseTypes ModifyKeyswitchDeviceUser(KeyswitchDeviceUser ksdUser, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyKeyswitchDevice");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyKeyswitchDevice({0});", ksdUser.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyKeyswitchDevice");
            }
            return result;
        }



        /// <summary>
        /// Sends GetKeyswitchDevice with the quoted Base64 GUID. It returns null for an empty or
        /// non-Data reply, and otherwise parses the whole reply.
        /// </summary>
        public KeyswitchDeviceUser GetKeyswitchDeviceUser(Guid ksdGuid)
        {
            string response = this.Send(String.Format("GetKeyswitchDevice(\"{0}\");", Base64Encoder.ConvertGuidToBase64(ksdGuid)));
            KeyswitchDeviceUser ksdUser = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                ksdUser = new KeyswitchDeviceUser();
                ksdUser.FromString(response);
            }
            return ksdUser;
        }




        /// <summary>
        /// Sends GetAllKeyswitchDevices(); and parses one KeyswitchDeviceUser per 0x05-separated
        /// row.
        /// </summary>
        public List<KeyswitchDeviceUser> GetAllKeyswitchDeviceUsers()
        {
            string response = this.Send(String.Format("GetAllKeyswitchDevices();"));
            List<KeyswitchDeviceUser> ksdUsers = new List<KeyswitchDeviceUser>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    KeyswitchDeviceUser ksdUser = new KeyswitchDeviceUser();
                    ksdUser.FromString(rows[i]);
                    ksdUsers.Add(ksdUser);
                }
            }
            return ksdUsers;
        }




        /// <summary>
        /// Sends GetModifiedKeyswitchDevices with the shared quoted timestamp text and parses each
        /// row as in GetAllKeyswitchDeviceUsers.
        /// </summary>
        public List<KeyswitchDeviceUser> GetModifiedKeyswitchDeviceUsers(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedKeyswitchDevices(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<KeyswitchDeviceUser> ksdUsers = new List<KeyswitchDeviceUser>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    KeyswitchDeviceUser ksdUser = new KeyswitchDeviceUser();
                    ksdUser.FromString(rows[i]);
                    ksdUsers.Add(ksdUser);
                }
            }
            return ksdUsers;
        }



        /// <summary>
        /// Deletes one record through the DeleteKeyswitchDevice command and label, selected by
        /// quoted Base64 GUID.
        /// </summary>
        public ResponseTypes DeleteKeyswitchDeviceUser(Guid ksdGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteKeyswitchDevice");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteKeyswitchDevice(\"{0}\");", Base64Encoder.ConvertGuidToBase64(ksdGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteKeyswitchDevice");
            }
            return result;
        }



        /// <summary>
        /// Sends DeleteAllKeyswitchDevices(); under the lock of the same name. None of the Wipe
        /// methods above call it.
        /// </summary>
        public ResponseTypes DeleteAllKeyswitchDeviceUsers(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllKeyswitchDevices");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllKeyswitchDevices();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllKeyswitchDevices");
            }
            return result;
        }



        #endregion




        #region Area Blocking Members

        /// <summary>
        /// Adds an area blocking time model record as ToString(true) under the
        /// AddBlockingTimeModelToArea lock.
        /// </summary>
        public ResponseTypes AddBlockingTimeModelToArea(AreaBlockingTimeModel abt, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "AddBlockingTimeModelToArea");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("AddBlockingTimeModelToArea({0});", abt.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "AddBlockingTimeModelToArea");
            }
            return result;
        }



        /// <summary>
        /// Replaces an area blocking time model record with its full serialized form under its
        /// modify lock.
        /// </summary>
        public ResponseTypes ModifyBlockingTimeModelToArea(AreaBlockingTimeModel abt, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "ModifyBlockingTimeModelToArea");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("ModifyBlockingTimeModelToArea({0});", abt.ToString(true)));

                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "ModifyBlockingTimeModelToArea");
            }
            return result;
        }



        /// <summary>
        /// Sends GetBlockingTimeModelForArea with the given GUID, quoted and Base64-encoded. It
        /// returns null for an empty or non-Data reply.
        /// </summary>
        public AreaBlockingTimeModel GetBlockingTimeModelForArea(Guid abtGuid)
        {
            string response = this.Send(String.Format("GetBlockingTimeModelForArea(\"{0}\");", Base64Encoder.ConvertGuidToBase64(abtGuid)));
            AreaBlockingTimeModel blockingTimeModel = null;
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                blockingTimeModel = new AreaBlockingTimeModel();
                blockingTimeModel.FromString(response);
            }
            return blockingTimeModel;
        }




        /// <summary>
        /// Takes no area argument and sends GetAllBlockingTimeModels();, so it returns the rows for
        /// all areas, one AreaBlockingTimeModel per row.
        /// </summary>
        public List<AreaBlockingTimeModel> GetAllBlockingTimeModelForArea()
        {
            string response = this.Send(String.Format("GetAllBlockingTimeModels();"));
            List<AreaBlockingTimeModel> blockingTimeModels = new List<AreaBlockingTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaBlockingTimeModel blockingTimeModel = new AreaBlockingTimeModel();
                    blockingTimeModel.FromString(rows[i]);
                    blockingTimeModels.Add(blockingTimeModel);
                }
            }
            return blockingTimeModels;
        }




        /// <summary>
        /// Blocking time models changed since timestamp, in the shared quoted seconds-precision
        /// format.
        /// </summary>
        public List<AreaBlockingTimeModel> GetModifiedBlockingTimeModels(DateTime timestamp)
        {
            string response = this.Send(String.Format("GetModifiedBlockingTimeModels(\"{0:yyyy-MM-dd HH:mm:ss}\");", timestamp));
            List<AreaBlockingTimeModel> blockingTimeModels = new List<AreaBlockingTimeModel>();
            if ((response.Length > 0) && (DatabaseSocket.GetResponseType(response) == ResponseTypes.Data))
            {
                string[] rows = response.Split(this.recordSeparator);

                for (int i = 0; i < rows.Length; i++)
                {
                    AreaBlockingTimeModel blockingTimeModel = new AreaBlockingTimeModel();
                    blockingTimeModel.FromString(rows[i]);
                    blockingTimeModels.Add(blockingTimeModel);
                }
            }
            return blockingTimeModels;
        }



        /// <summary>
        /// Deletes one record by the given GUID under the DeleteBlockingTimeModelFromArea lock.
        /// </summary>
        public ResponseTypes DeleteBlockingTimeModelFromArea(Guid abtGuid, string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteBlockingTimeModelFromArea");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteBlockingTimeModelFromArea(\"{0}\");", Base64Encoder.ConvertGuidToBase64(abtGuid)));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteBlockingTimeModelFromArea");
            }
            return result;
        }



        /// <summary>
        /// Sends DeleteAllBlockingTimeModels(); under its own lock and returns the reply
        /// classification when the lock succeeds. None of the Wipe methods above call it.
        /// </summary>
        public ResponseTypes DeleteAllBlockingTimeModels(string lockKey)
        {
            ResponseTypes result = this.LockDatabase(lockKey, "DeleteAllBlockingTimeModels");
            if (result == ResponseTypes.Success)
            {
                string response = this.Send(String.Format("DeleteAllBlockingTimeModels();"));
                result = DatabaseSocket.GetResponseType(response);

                this.UnlockDatabase(lockKey, "DeleteAllBlockingTimeModels");
            }
            return result;
        }



        #endregion
    }
}
