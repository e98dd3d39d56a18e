using System;
using Ixdalin.Utilities.Cryptography;
using Ixdalin.MAP.Core;
using System.ComponentModel;
using Ixdalin.Utilities;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Password entry
    /// </summary>
    [Serializable()]
    public class Password : RPCBase
    {
        #region Fields

        private string m_DRUID;
        private string m_UserDRUID;
        private string m_Passcode;
        private PasscodeTypes m_PasscodeType;
        private DateTime m_ValidDate;
        private DateTime m_ExpiryDate;
        private bool m_WasDeleted;

        #endregion

        #region Properties

        /// <summary>
        /// DRUID of data model
        /// </summary>
        public Guid Guid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_DRUID); }
            set { m_DRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }
        /// <summary>
        /// DRUID of user
        /// </summary>
        public Guid UserGuid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_UserDRUID); }
            set { m_UserDRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }
        /// <summary>
        /// Passcode of password
        /// </summary>
        public string Passcode
        {
            get { return m_Passcode; }
            set { m_Passcode = value; }
        }
        /// <summary>
        /// Passcode type
        /// </summary>
        public PasscodeTypes PasscodeType
        {
            get { return m_PasscodeType; }
            set { m_PasscodeType = value; }
        }
        /// <summary>
        /// Valid from date
        /// </summary>
        public DateTime ValidDate
        {
            get { return m_ValidDate; }
            set { m_ValidDate = value; }
        }
        /// <summary>
        /// Expiry date
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return m_ExpiryDate; }
            set { m_ExpiryDate = value; }
        }
        /// <summary>
        /// Flag to show entry is deleted
        /// </summary>
        [ReadOnlyAttribute(true)]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Passcode is kept as received, without the zero padding ToString adds.
        /// </summary>
        public void FromString(string value)
        {
            string[] strlist = GetParameters(value);

            if (strlist.Length > 0) //Test for empty string
            {
                m_DRUID = RemoveQuotes(strlist[0]);
            }
            if (strlist.Length > 1) //Test for empty string
            {
                m_UserDRUID = RemoveQuotes(strlist[1]);
            }
            if (strlist.Length > 2) //Test for empty string
            {
                m_Passcode = RemoveQuotes(strlist[2]);
            }
            if (strlist.Length > 3) //Test for empty string
            {
                // The type is read as an integer and cast without a range check; a non-numeric
                // value gives 0.
                int type = 0;
                int.TryParse(RemoveQuotes(strlist[3]), out type);
                m_PasscodeType = (PasscodeTypes)type;
            }
            if (strlist.Length > 4) //Test for empty string
            {
                DateTime.TryParse(RemoveQuotes(strlist[4]), out m_ValidDate);
            }
            if (strlist.Length > 5) //Test for empty string
            {
                DateTime.TryParse(RemoveQuotes(strlist[5]), out m_ExpiryDate);
            }
            if (strlist.Length > 6) //Test for empty string
            {
                bool.TryParse(RemoveQuotes(strlist[6]), out m_WasDeleted);
            }
        }

        /// <summary>
        /// The following show the format for the attributes of password history objects.
        /// Uses GUIDs
        /// “DRUID of password“, “DRUID of User“, “Passcode“, “Passcode type“, “Valid date, YYYY-MM-DD“, “Expiry date, YYYY-MM-DD“
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }
        /// <summary>
        /// The following represents the attributes to a password.
        /// Can use Guid or DRUID of entry
        /// “DRUID of password“, “DRUID of User“, “Passcode“, “Passcode type“, “Valid date, YYYY-MM-DD“, “Expiry date, YYYY-MM-DD“
        /// </summary>
        public string ToString(bool useDRUID)
        {
            // The passcode is left-padded with zeros to at least 7 characters, e.g. "1234" becomes
            // "0001234"; longer codes are unchanged. A null passcode throws here. Type and dates
            // are written unquoted, and WasDeleted is not written.
            return string.Format("\"{0}\",\"{1}\",\"{2}\",{3},{4:yyyy-MM-dd},{5:yyyy-MM-dd}",
                                        useDRUID ? m_DRUID : Guid.ToString(),
                                        useDRUID ? m_UserDRUID : UserGuid.ToString(),
                                        m_Passcode.PadLeft(7, '0'),
                                        (int)m_PasscodeType,
                                        m_ValidDate,
                                        m_ExpiryDate
                                        );
        }

        #endregion
    }
}
