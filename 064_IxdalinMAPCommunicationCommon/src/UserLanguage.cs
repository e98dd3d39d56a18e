using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// A user's language: an ISO code and the user's identifier, held in Base64 form.
    /// </summary>
    [Serializable]
    public class UserLanguage : RPCBase
    {
        private String m_ISOCode;
        private String m_UserDRUID;

        /// <summary>
        /// Gets or sets the ISO code.
        /// </summary>
        /// <value>The ISO code.</value>
        public String ISOCode
        {
            get { return m_ISOCode; }
            set { m_ISOCode = value; }
        }

        /// <summary>
        /// Gets or sets the DRUID of the user object.
        /// </summary>
        /// <value>The DRUID of the user object.</value>
        public Guid UserGuid
        {
            get
            {
                return Base64Encoder.ConvertBase64ToGuid(m_UserDRUID);
            }
            set
            {
                m_UserDRUID = Base64Encoder.ConvertGuidToBase64(value);
            }
        }

        /// <summary>
        /// Froms the string.
        /// </summary>
        /// <param name="value">The value.</param>
        public void FromString(String value)
        {
            String[] parameters = GetParameters(value);
            // The ISO code is stored as received. No format or length check is applied.
            if (parameters.Length > 0)
            {
                m_ISOCode = RemoveQuotes(parameters[0]);
            }

            if (parameters.Length > 1)
            {
                m_UserDRUID = RemoveQuotes(parameters[1]);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Strings the with DRUID.
        /// </summary>
        /// <param name="useDRUID">if set to <c>true</c> [use DRUID].</param>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public string ToString(Boolean useDRUID)
        {
            // The order is the reverse of most records here: the language code comes first, then
            // the user identifier.
            return String.Format("\"{0}\",\"{1}\"", m_ISOCode, useDRUID ?
                m_UserDRUID : UserGuid.ToString());
        }
    }
}
