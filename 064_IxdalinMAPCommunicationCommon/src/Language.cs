using System;
using Ixdalin.Utilities.Cryptography;
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Language entry
    /// </summary>
    [Serializable()]
    public class Language : RPCBase
    {
        #region Fields

        private string m_DRUID;
        private string m_LanguageName;
        private string m_ISOCode;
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
        /// Name of language
        /// </summary>
        public string LanguageName
        {
            get { return m_LanguageName; }
            set { m_LanguageName = value; }
        }
        /// <summary>
        /// Language code in ISO standard
        /// </summary>
        public string ISOCode
        {
            get { return m_ISOCode; }
            set { m_ISOCode = value; }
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
        /// A missing or unparsable deleted flag leaves WasDeleted false.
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
                m_LanguageName = RemoveQuotes(strlist[1]);
            }
            if (strlist.Length > 2) //Test for empty string
            {
                m_ISOCode = RemoveQuotes(strlist[2]);
            }
            if (strlist.Length > 3) //Test for empty string
            {
                bool.TryParse(RemoveQuotes(strlist[3]), out m_WasDeleted);
            }
        }

        /// <summary>
        /// The following represents the attributes to a language
        /// “Guid of language”, “Name of language”, “ISO code”
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }
        /// <summary>
        /// The following represents the attributes to a language
        /// Can use Guid or DRUID of entry
        /// “Guid of language”, “Name of language”, “ISO code”
        /// </summary>
        public string ToString(bool useDRUID)
        {
            // WasDeleted is not written, so it is lost on a round trip.
            return string.Format("\"{0}\",\"{1}\",\"{2}\"",
                                        useDRUID ? m_DRUID : Guid.ToString(),
                                        m_LanguageName,
                                        m_ISOCode
                                        );
        }

        #endregion
    }
}
