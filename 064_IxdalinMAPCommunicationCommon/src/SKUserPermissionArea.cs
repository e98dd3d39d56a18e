using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Links a smart-key user permission to one area. The permission identifier is in Base64 form
    /// and the area identifier is plain text.
    /// </summary>
    [Serializable]
    public class SKUserPermissionArea : RPCBase
    {
        private String m_SmartkeyUserPermissionDRUID;
        private String m_AreaSiid;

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
        /// Gets or sets the area identity.
        /// </summary>
        /// <value>The area identity.</value>
        public String AreaSiid
        {
            get { return m_AreaSiid; }
            set { m_AreaSiid = value; }
        }

        /// <summary>
        /// Froms the string.
        /// </summary>
        /// <param name="value">The value.</param>
        public void FromString(String value)
        {
            String[] parameters = GetParameters(value);
            // A missing second value leaves AreaSiid at its earlier value.
            if (parameters.Length > 0)
            {
                m_SmartkeyUserPermissionDRUID = RemoveQuotes(parameters[0]);
            }

            if (parameters.Length > 1)
            {
                m_AreaSiid = RemoveQuotes(parameters[1]);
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
            // The permission identifier comes first and the area identifier second, the same order
            // FromString reads them.
            return String.Format("\"{0}\",\"{1}\"", useDRUID ?
                m_SmartkeyUserPermissionDRUID : SmartkeyUserPermissionGuid.ToString(),
                m_AreaSiid);
        }
    }
}
