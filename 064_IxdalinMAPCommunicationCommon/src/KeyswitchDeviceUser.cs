using System;
using Ixdalin.Utilities.Cryptography;
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Keyswitch device user entry
    /// </summary>
    [Serializable()]
    public class KeyswitchDeviceUser : RPCBase
    {
        #region Fields

        private string m_DRUID;
        private string m_KeyswitchDeviceSiid;
        private string m_UserDRUID;
        private bool m_WasDeleted;

        #endregion

        #region Properties

        /// <summary>
        /// DRUID of data model object
        /// </summary>
        public Guid Guid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_DRUID); }
            set { m_DRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }
        /// <summary>
        /// Keyswitch device SIID of keyswitch
        /// </summary>
        public string KeyswitchDeviceSiid
        {
            get { return m_KeyswitchDeviceSiid; }
            set { m_KeyswitchDeviceSiid = value; }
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
        /// Flag to show entry was deleted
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
        /// The device SIID is kept as plain text; only the entry and user ids are DRUIDs.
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
                m_KeyswitchDeviceSiid = RemoveQuotes(strlist[1]);
            }
            if (strlist.Length > 2) //Test for empty string
            {
                m_UserDRUID = RemoveQuotes(strlist[2]);
            }
            if (strlist.Length > 3) //Test for empty string
            {
                bool.TryParse(RemoveQuotes(strlist[3]), out m_WasDeleted);
            }
        }

        /// <summary>
        /// The following represents the attributes to a keyswitch users
        /// “DRUID of Keyswitch Device User”, “SIID of MAP Keyswitch Device”, “DRUID of User”
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }
        /// <summary>
        /// The following represents the attributes to a keyswitch user
        /// Can use Guid or DRUID of entry
        /// “DRUID of Keyswitch Device User”, “SIID of MAP Keyswitch Device”, “DRUID of User”
        /// </summary>
        public string ToString(bool useDRUID)
        {
            // The SIID is always written as stored; only the two ids switch between DRUID and Guid
            // text.
            return string.Format("\"{0}\",\"{1}\",\"{2}\"",
                                        useDRUID ? m_DRUID : Guid.ToString(),
                                        m_KeyswitchDeviceSiid,
                                        useDRUID ? m_UserDRUID : UserGuid.ToString()
                                        );
        }

        #endregion
    }
}
