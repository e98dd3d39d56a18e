using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Storage threshold status: whether the client is over the threshold, the client's percentage
    /// used, the threshold setting, and whether any entry is over the threshold.
    /// </summary>
    [Serializable]
    public class ThresholdStatus : RPCBase
    {
        private bool m_ClientOverThreshold;
        private int m_ClientPercentageUsed;
        private int m_ThresholdSetting;
        private bool m_AnyOverThreshold;

        /// <summary>
        /// Gets or sets a value indicating whether [Client over threshold].
        /// </summary>
        /// <value><c>true</c> if [Client over threshold]; otherwise, <c>false</c>.</value>
        public bool ClientOverThreshold
        {
            get { return m_ClientOverThreshold; }
            set { m_ClientOverThreshold = value; }
        }

        /// <summary>
        /// Gets or sets the Client percentage used.
        /// </summary>
        /// <value>The Client percentage used.</value>
        public int ClientPercentageUsed
        {
            get { return m_ClientPercentageUsed; }
            set { m_ClientPercentageUsed = value; }
        }

        /// <summary>
        /// Gets or sets the threshold setting.
        /// </summary>
        /// <value>The threshold setting.</value>
        public int ThresholdSetting
        {
            get { return m_ThresholdSetting; }
            set { m_ThresholdSetting = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [any over threshold].
        /// </summary>
        /// <value><c>true</c> if [any over threshold]; otherwise, <c>false</c>.</value>
        public bool AnyOverThreshold
        {
            get { return m_AnyOverThreshold; }
            set { m_AnyOverThreshold = value; }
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
                // Boolean.TryParse is case-insensitive, so it reads the upper-cased TRUE/FALSE
                // that ToString produces.
                Boolean.TryParse(RemoveQuotes(parameters[0]), out m_ClientOverThreshold);
            }

            if (parameters.Length > 1)
            {
                // Non-numeric input leaves the percentage at zero. No range check is applied, so
                // values below 0 or above 100 are kept as given.
                Int32.TryParse(RemoveQuotes(parameters[1]), out m_ClientPercentageUsed);
            }

            if (parameters.Length > 2)
            {
                Int32.TryParse(RemoveQuotes(parameters[2]), out m_ThresholdSetting);
            }

            if (parameters.Length > 3)
            {
                Boolean.TryParse(RemoveQuotes(parameters[3]), out m_AnyOverThreshold);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // All four values are unquoted, and both booleans are upper-cased, for example
            // TRUE,85,80,FALSE.
            return String.Format("{0},{1},{2},{3}",
                m_ClientOverThreshold.ToString().ToUpper(), 
                m_ClientPercentageUsed,
                m_ThresholdSetting, 
                m_AnyOverThreshold.ToString().ToUpper());
        }
    }
}
