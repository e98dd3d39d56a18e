using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Record for one smart-key device, parsed from and written to a comma-separated list of quoted
    /// values. The identifier is kept in its Base64 form and converted to a GUID only on access.
    /// </summary>
    [Serializable]
    public class SmartkeyDevice : RPCBase
    {
        private String m_DRUID;
        private String m_DeviceSiid;
        private String m_DeviceType;
        private String m_AreaSiid;
        private String m_LsnGatewaySiid;
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the DRUID as a GUID.
        /// </summary>
        /// <value>The DRUID as a GUID.</value>
        public Guid Guid
        {
            get
            {
                // The stored Base64 text is converted on every read, so whatever FromString
                // received is what gets decoded here.
                return Base64Encoder.ConvertBase64ToGuid(m_DRUID);
            }
            set
            {
                m_DRUID = Base64Encoder.ConvertGuidToBase64(value);
            }
        }

        /// <summary>
        /// Gets or sets the device siid.
        /// </summary>
        /// <value>The device siid.</value>
        public String DeviceSiid
        {
            get { return m_DeviceSiid; }
            set { m_DeviceSiid = value; }
        }

        /// <summary>
        /// Gets or sets the area siid.
        /// </summary>
        /// <value>The area siid.</value>
        public String AreaSiid
        {
            get { return m_AreaSiid; }
            set { m_AreaSiid = value; }
        }

        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        public String DeviceType
        {
            get { return m_DeviceType; }
            set { m_DeviceType = value; }
        }

        /// <summary>
        /// Gets or sets the LSN gateway siid.
        /// </summary>
        /// <value>The LSN gateway siid.</value>
        public String LsnGatewaySiid
        {
            get { return m_LsnGatewaySiid; }
            set { m_LsnGatewaySiid = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SmartkeyDevice"/> was deleted.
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
            // Fields are positional. A shorter parameter list leaves the later fields at their
            // previous values instead of clearing them.
            String[] parameters = GetParameters(value);
            if (parameters.Length > 0)
            {
                m_DRUID = RemoveQuotes(parameters[0]);
            }

            if (parameters.Length > 1)
            {
                m_DeviceSiid = RemoveQuotes(parameters[1]);
            }

            if (parameters.Length > 2)
            {
                m_DeviceType = RemoveQuotes(parameters[2]);
            }

            if (parameters.Length > 3)
            {
                m_AreaSiid = RemoveQuotes(parameters[3]);
            }
            if (parameters.Length > 4)
            {
                m_LsnGatewaySiid = RemoveQuotes(parameters[4]);
            }
            if (parameters.Length > 5)
            {
                // TryParse writes false into the field when the text is not a boolean, so a
                // malformed sixth value reads as not deleted.
                Boolean.TryParse(RemoveQuotes(parameters[5]), out m_WasDeleted);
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
        /// To the string.
        /// </summary>
        /// <param name="useDRUID">if set to <c>true</c> [use DRUID].</param>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public string ToString(Boolean useDRUID)
        {
            // The output has five values, and WasDeleted is never written. useDRUID chooses
            // between the raw Base64 identifier and its GUID text form.
            return String.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", useDRUID ? m_DRUID : Guid.ToString(), m_DeviceSiid, m_DeviceType, m_AreaSiid, m_LsnGatewaySiid);
        }
    }
}
