using System;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// History log settings exchanged as "capacity,threshold", for example "5000,80".
    /// </summary>
    [Serializable]
    public class HistoryConfig : RPCBase
    {
        #region Private Members

            /// <summary>
            /// Parsed text outside 0 to 65535, such as "70000" or "-1", fails TryParse and gives 0.
            /// </summary>
            private UInt16 m_HistoryLogCapacity = 0;
            /// <summary>
            /// A byte holds 0 to 255, so values above 100 are accepted.
            /// </summary>
            private byte m_ThresholdPercentage = 0;
            
        public ushort HistoryLogCapacity
        {
            get
            {
                return m_HistoryLogCapacity;
            }

            set
            {
                m_HistoryLogCapacity = value;
            }
        }

        /// <summary>
        /// Gets or sets the threshold percentage.
        /// </summary>
        /// <value>
        /// The threshold percentage.
        /// </value>
        public byte ThresholdPercentage
        {
            get
            {
                return m_ThresholdPercentage;
            }

            set
            {
                m_ThresholdPercentage = value;
            }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Get the content of this object from string.
        /// </summary>
        /// <param name="value">.NET formatted string</param>
        public void FromString(string value)
        {
            // Get the parameters from the string.
            string[] parameters = GetParameters(value);

            // Get data from the parameters.
            if (parameters.Length > 0) UInt16.TryParse(RemoveQuotes(parameters[0]), out m_HistoryLogCapacity);
            // If a field is missing, the current value stays. A field that fails to parse resets
            // the value to 0.
            if (parameters.Length > 1) byte.TryParse(RemoveQuotes(parameters[1]), out m_ThresholdPercentage);

        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Writes in the same order FromString reads, so this output parses back to equal
            // values.
            return $"{m_HistoryLogCapacity},{m_ThresholdPercentage}";
        }

        #endregion
    }
}
