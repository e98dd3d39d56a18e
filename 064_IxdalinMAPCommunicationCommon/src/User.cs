/*
 * Holds one panel user record and converts it to and from a comma-separated line in which text
 * fields are quoted. The user identifier is stored as DRUID text and exposed as a Guid by
 * converting it on every access; the other properties are plain fields. FromString fills fields by
 * position from the parsed parameters. ToString and ToStringForOIIUser write fixed 15-field and
 * 17-field layouts that leave out fields FromString reads, so the positions do not line up
 * one-for-one in both directions.
 */
using System;
using Ixdalin.Utilities.Cryptography;
using Ixdalin.MAP.Core;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable()]
    public class User : RPCBase
    {
        /// <summary>
        /// The Guid property decodes this text on every get and re-encodes it on every set, so the
        /// Guid is computed each time and never cached.
        /// </summary>
        private string m_DRUID;

        public Guid Guid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_DRUID); }
            set { m_DRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }

        private string m_UserID;
        public string UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; }
        }

        private string m_LastName;
        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        private string m_FirstName;
        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        private UserTypes m_UserType;
        public UserTypes UserType
        {
            get { return m_UserType; }
            set { m_UserType = value; }
        }

        private string m_Language;
        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        private bool m_IsActive;
        public bool IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        private DateTime m_AutoActivateDate;
        public DateTime AutoActivateDate
        {
            get { return m_AutoActivateDate; }
            set { m_AutoActivateDate = value; }
        }

        private DateTime m_AutoInactivateDate;
        public DateTime AutoInactivateDate
        {
            get { return m_AutoInactivateDate; }
            set { m_AutoInactivateDate = value; }
        }

        private Int32 m_PasscodeValidNumberOfDays;
        public Int32 PasscodeValidNumberOfDays
        {
            get { return m_PasscodeValidNumberOfDays; }
            set { m_PasscodeValidNumberOfDays = value; }
        }

        private bool m_InactivateOnNextLogin;
        public bool InactivateOnNextLogin
        {
            get { return m_InactivateOnNextLogin; }
            set { m_InactivateOnNextLogin = value; }
        }

        private bool m_PasscodeChangeNextLogin;
        public bool PasscodeChangeNextLogin
        {
            get { return m_PasscodeChangeNextLogin; }
            set { m_PasscodeChangeNextLogin = value; }
        }

        private bool m_UsesExitDelay2;
        public bool UsesExitDelay2
        {
            get { return m_UsesExitDelay2; }
            set { m_UsesExitDelay2 = value; }
        }

        private bool m_RequiresDuressPasscode;
        public bool RequiresDuressPasscode
        {
            get { return m_RequiresDuressPasscode; }
            set { m_RequiresDuressPasscode = value; }
        }

        private bool m_IsDeadman;
        public bool IsDeadman
        {
            get { return m_IsDeadman; }
            set { m_IsDeadman = value; }
        }

        private bool m_WasDeleted;
        /// <summary>
        /// ReadOnlyAttribute marks the property read-only for component-model consumers such as
        /// property grids. The setter can still be called from code.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }

        private bool m_IsOIIUser;
        public bool IsOIIUser
        {
            get { return m_IsOIIUser; }
            set { m_IsOIIUser = value; }
        }

        private bool m_IsKeypadLoginAllowed;
        public bool IsKeypadLoginAllowed
        {
            get { return m_IsKeypadLoginAllowed; }
            set { m_IsKeypadLoginAllowed = value; }
        }
        /// <summary>
        /// Fields are filled by position: 0 DRUID, 1 UserID, 2 last name, 3 first name, 4 user type
        /// and 5 language. Positions 6 to 17 hold the remaining settings in the order the fields
        /// are declared. When the text has fewer parameters, the missing trailing fields keep their
        /// earlier values, so reusing an instance can carry old data over.
        /// </summary>
        public void FromString(string value)
        {
            string[] parameters = GetParameters(value);
            if (parameters.Length > 0)
            {
                m_DRUID = RemoveQuotes(parameters[0]);
            }
            if (parameters.Length > 1)
            {
                m_UserID = RemoveQuotes(parameters[1]);
            }
            if (parameters.Length > 2)
            {
                m_LastName = RemoveQuotes(parameters[2]);
            }
            if (parameters.Length > 3)
            {
                m_FirstName = RemoveQuotes(parameters[3]);
            }
            if (parameters.Length > 4)
            {
                // If the text does not parse as an integer, userType stays 0. Any integer, in
                // range or not, is then cast to UserTypes without a check.
                int userType = 0;
                Int32.TryParse(RemoveQuotes(parameters[4]), out userType);
                m_UserType = (UserTypes)userType;
            }
            if (parameters.Length > 5)
            {
                m_Language = RemoveQuotes(parameters[5]);
            }
            if (parameters.Length > 6)
            {
                // TryParse writes its out argument even when parsing fails, so an unparsable field
                // resets the flag to false instead of keeping the old value. Boolean parsing
                // ignores case, so the TRUE and FALSE written by ToString read back correctly.
                Boolean.TryParse(RemoveQuotes(parameters[6]), out m_IsActive);
            }
            if (parameters.Length > 7)
            {
                // A date that fails to parse becomes DateTime.MinValue. By the same rule, an
                // unparsable day count becomes 0.
                DateTime.TryParse(RemoveQuotes(parameters[7]), out m_AutoActivateDate);
            }
            if (parameters.Length > 8)
            {
                DateTime.TryParse(RemoveQuotes(parameters[8]), out m_AutoInactivateDate);
            }
            if (parameters.Length > 9)
            {
                Int32.TryParse(RemoveQuotes(parameters[9]), out m_PasscodeValidNumberOfDays);
            }
            if (parameters.Length > 10)
            {
                Boolean.TryParse(RemoveQuotes(parameters[10]), out m_InactivateOnNextLogin);
            }
            if (parameters.Length > 11)
            {
                Boolean.TryParse(RemoveQuotes(parameters[11]), out m_PasscodeChangeNextLogin);
            }
            if (parameters.Length > 12)
            {
                Boolean.TryParse(RemoveQuotes(parameters[12]), out m_UsesExitDelay2);
            }
            if (parameters.Length > 13)
            {
                Boolean.TryParse(RemoveQuotes(parameters[13]), out m_RequiresDuressPasscode);
            }
            if (parameters.Length > 14)
            {
                Boolean.TryParse(RemoveQuotes(parameters[14]), out m_IsDeadman);
            }
            if (parameters.Length > 15)
            {
                Boolean.TryParse(RemoveQuotes(parameters[15]), out m_WasDeleted);
            }
            if (parameters.Length > 16)
            {
                Boolean.TryParse(RemoveQuotes(parameters[16]), out m_IsOIIUser);
            }
            if (parameters.Length > 17)
            {
                Boolean.TryParse(RemoveQuotes(parameters[17]), out m_IsKeypadLoginAllowed);
            }
        }

        /// <summary>
        /// By default, the identifier is written in its Guid form.
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Writes 15 fields: text in double quotes, the user type as its integer, booleans as TRUE
        /// or FALSE, and both dates as yyyy-MM-dd with the time dropped. UserID is zero-padded on
        /// the left to six characters, so 42 becomes 000042; it must not be null, because PadLeft
        /// is called on it. With useDRUID the stored DRUID text is written, otherwise the
        /// hyphenated Guid text; only the first matches what FromString stores. WasDeleted,
        /// IsOIIUser and IsKeypadLoginAllowed are not written.
        /// </summary>
        public string ToString(Boolean useDRUID)
        {
            return String.Format(
                "\"{0}\",\"{1}\",\"{2}\",\"{3}\",{4},\"{5}\",{6},{7:yyyy-MM-dd},{8:yyyy-MM-dd},{9},{10},{11},{12},{13},{14}", 
                useDRUID ? m_DRUID : this.Guid.ToString(),
                m_UserID.PadLeft(6, '0'),
                m_LastName,
                m_FirstName,
                (int)m_UserType,
                m_Language,
                m_IsActive.ToString().ToUpper(),
                m_AutoActivateDate,
                m_AutoInactivateDate,
                m_PasscodeValidNumberOfDays,
                m_InactivateOnNextLogin.ToString().ToUpper(),
                m_PasscodeChangeNextLogin.ToString().ToUpper(),
                m_UsesExitDelay2.ToString().ToUpper(),
                m_RequiresDuressPasscode.ToString().ToUpper(),
                m_IsDeadman.ToString().ToUpper()
                );
        }

        /// <summary>
        /// Writes the same first 15 fields as ToString, then IsOIIUser and IsKeypadLoginAllowed at
        /// positions 15 and 16. IsOIIUser is written as its own value only for Installer and
        /// Manufacturer users, and as FALSE for every other type. Because WasDeleted is left out,
        /// FromString reads position 15 as WasDeleted and position 16 as IsOIIUser.
        /// </summary>
        public string ToStringForOIIUser(Boolean useDRUID)
        {
            return String.Format(
                "\"{0}\",\"{1}\",\"{2}\",\"{3}\",{4},\"{5}\",{6},{7:yyyy-MM-dd},{8:yyyy-MM-dd},{9},{10},{11},{12},{13},{14},{15},{16}",
                useDRUID ? m_DRUID : this.Guid.ToString(),
                m_UserID.PadLeft(6, '0'),
                m_LastName,
                m_FirstName,
                (int)m_UserType,
                m_Language,
                m_IsActive.ToString().ToUpper(),
                m_AutoActivateDate,
                m_AutoInactivateDate,
                m_PasscodeValidNumberOfDays,
                m_InactivateOnNextLogin.ToString().ToUpper(),
                m_PasscodeChangeNextLogin.ToString().ToUpper(),
                m_UsesExitDelay2.ToString().ToUpper(),
                m_RequiresDuressPasscode.ToString().ToUpper(),
                m_IsDeadman.ToString().ToUpper(),
                (this.UserType == UserTypes.Installer || this.UserType == UserTypes.Manufacturer ? m_IsOIIUser.ToString().ToUpper() : "FALSE"),
                m_IsKeypadLoginAllowed.ToString().ToUpper()
                );
        }
    }
}
