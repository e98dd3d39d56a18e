using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Record for a smart-key time group that refers to a time model by its identifier. Both
    /// identifiers are held in Base64 form.
    /// </summary>
    [Serializable]
    public class SmartkeyTimeGroup : RPCBase
    {
        private String m_DRUID;
        private String m_Name;
        private String m_TimeModelDRUID;
        private bool m_RestrictedByTime;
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
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Gets or sets the time model DRUID.
        /// </summary>
        /// <value>The time model DRUID.</value>
        public Guid TimeModelGuid
        {
            get
            {
                // The time model identifier goes through the same Base64-to-GUID conversion as the
                // group's own identifier.
                return Base64Encoder.ConvertBase64ToGuid(m_TimeModelDRUID);
            }
            set
            {
                m_TimeModelDRUID = Base64Encoder.ConvertGuidToBase64(value);
            }
        }

        /// <summary>
        /// Gets or sets the restricted by time.
        /// </summary>
        /// <value>The restricted by time.</value>
        public bool RestrictedByTime
        {
            get { return m_RestrictedByTime; }
            set { m_RestrictedByTime = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SmartkeyTimeGroup"/> was deleted.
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
                m_Name = RemoveQuotes(parameters[1]);
            }

            if (parameters.Length > 2)
            {
                m_TimeModelDRUID = RemoveQuotes(parameters[2]);
            }

            if (parameters.Length > 3)
            {
                // A value that is not a boolean parses as false, which means not restricted by
                // time.
                Boolean.TryParse(RemoveQuotes(parameters[3]), out m_RestrictedByTime);
            }

            if (parameters.Length > 4)
            {
                Boolean.TryParse(RemoveQuotes(parameters[4]), out m_WasDeleted);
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
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public string ToString(Boolean useDRUID)
        {
            // Both branches write four values in the same order. Only the form of the two
            // identifiers changes. The boolean is upper-cased and unquoted, for example TRUE, and
            // WasDeleted is never written.
            if (useDRUID)
            {
                return String.Format("\"{0}\",\"{1}\",\"{2}\",{3}", m_DRUID, m_Name,
                m_TimeModelDRUID, m_RestrictedByTime.ToString().ToUpper());
            }
            else
            {
                // Guid and TimeModelGuid are formatted with the default GUID format, which is
                // hyphenated lowercase hex.
                return String.Format("\"{0}\",\"{1}\",\"{2}\",{3}", Guid, m_Name,
                TimeModelGuid, m_RestrictedByTime.ToString().ToUpper());
            }
        }
    }
}
