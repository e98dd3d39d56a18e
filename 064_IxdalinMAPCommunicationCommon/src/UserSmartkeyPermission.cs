using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Assigns a smart-key user permission to a user, with both identifiers held in Base64 form.
    /// </summary>
    [Serializable]
    public class UserSmartkeyPermission : RPCBase
    {
        private String m_SmartkeyUserPermissionDRUID;
        private String m_UserDRUID;
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the SmartKeyUserPermission DRUID.
        /// </summary>
        /// <value>The SmartKeyUserPermission DRUID.</value>
        public Guid SmartkeyUserPermissionGuid
        {
            get
            {
                return Base64Encoder.ConvertBase64ToGuid(m_SmartkeyUserPermissionDRUID);
            }
            set
            {
                m_SmartkeyUserPermissionDRUID = Base64Encoder.ConvertGuidToBase64(value);
            }
        }

        /// <summary>
        /// Gets or sets the User DRUID.
        /// </summary>
        /// <value>The User DRUID.</value>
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
        /// Gets or sets a value indicating whether this <see cref="UserSmartkeyPermission"/> was deleted.
        /// </summary>
        /// <value><c>true</c> if was deleted; otherwise, <c>false</c>.</value>
        [System.ComponentModel.ReadOnly(true)]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }

        /// <summary>
        /// Froms the string.
        /// </summary>
        /// <param name="value">The value.</param>
        public void FromString(String value)
        {
            String[] parameters = GetParameters(value);
            if (parameters.Length > 0)
            {
                m_SmartkeyUserPermissionDRUID = RemoveQuotes(parameters[0]);
            }

            if (parameters.Length > 1)
            {
                m_UserDRUID = RemoveQuotes(parameters[1]);
            }

            if (parameters.Length > 2)
            {
                // A missing or non-boolean third value leaves WasDeleted false.
                Boolean.TryParse(RemoveQuotes(parameters[2]), out m_WasDeleted);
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
            // Only the two identifiers are written. WasDeleted is read by FromString but never
            // sent.
            if (useDRUID)
            {
                return String.Format("\"{0}\",\"{1}\"", m_SmartkeyUserPermissionDRUID,
                m_UserDRUID);
            }
            else
            {
                // Implicit GUID formatting here gives the same hyphenated text as Guid.ToString()
                // in the other records.
                return String.Format("\"{0}\",\"{1}\"", SmartkeyUserPermissionGuid, UserGuid);
            }
        }
    }
}
