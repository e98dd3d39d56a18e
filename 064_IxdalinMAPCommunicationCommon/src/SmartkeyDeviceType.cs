using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Record for one smart-key device type: identifier, type name and maximum user count.
    /// </summary>
    [Serializable]
    public class SmartkeyDeviceType : RPCBase
    {
        private String m_DRUID;
        private String m_DeviceType;
        private int m_MaxUsers;
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the DRUID as a GUID.
        /// </summary>
        /// <value>The DRUID as a GUID.</value>
        public Guid Guid
        {
            get
            {
                return Base64Encoder.ConvertBase64ToGuid(m_DRUID);
            }
            set
            {
                m_DRUID = Base64Encoder.ConvertGuidToBase64(value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the device type.
        /// </summary>
        /// <value>The name of the device type.</value>
        public String DeviceType
        {
            get { return m_DeviceType; }
            set { m_DeviceType = value; }
        }

        /// <summary>
        /// Gets or sets the max users.
        /// </summary>
        /// <value>The max users.</value>
        public int MaxUsers
        {
            get { return m_MaxUsers; }
            set { m_MaxUsers = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SmartkeyDeviceType"/> was deleted.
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
                m_DRUID = RemoveQuotes(parameters[0]);
            }

            if (parameters.Length > 1)
            {
                m_DeviceType = RemoveQuotes(parameters[1]);
            }

            if (parameters.Length > 2)
            {
                // A failed parse leaves MaxUsers at zero, because TryParse always assigns its out
                // argument.
                int.TryParse(RemoveQuotes(parameters[2]), out m_MaxUsers);
            }

            if (parameters.Length > 3)
            {
                // WasDeleted is read as the fourth value but is never written back out by
                // ToString.
                Boolean.TryParse(RemoveQuotes(parameters[3]), out m_WasDeleted);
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
            // MaxUsers is written unquoted as a bare number. The other two values are quoted.
            return String.Format("\"{0}\",\"{1}\",{2}", useDRUID ? m_DRUID : Guid.ToString(), m_DeviceType, m_MaxUsers);
        }
    }
}
