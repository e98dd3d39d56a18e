using System;
using System.Xml.Serialization;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Contains information about the ready to arm state.
    /// </summary>
    [Serializable]
    public class ReadyToArmState
    {
        /// <summary>
        /// The raw panel byte is the only stored state; every flag property below is derived from
        /// it, so only Value is serialized. For example, 0x05 means ready to arm all instant and
        /// ready to disarm, with every other flag false.
        /// </summary>
        private byte m_Value;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public byte Value { get => m_Value;
            // Bits above 0x10 are kept as given but no property reads them.
            set => m_Value = value;
        }

        /// <summary>
        /// Gets a value indicating whether ready to arm all instant.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ready to arm all instant]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        [SoapIgnore]
        public bool ReadyToArmAllInstant => (m_Value & 0x01) == 0x01;

        /// <summary>
        /// Gets a value indicating whether ready to arm all delay.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ready to arm all delay]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        [SoapIgnore]
        public bool ReadyToArmAllDelay => (m_Value & 0x02) == 0x02;

        /// <summary>
        /// Gets a value indicating whether ready to disarm.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ready to disarm]; otherwise, <c>false</c>.
        /// </value>
        [SoapIgnore]
        [XmlIgnore]
        public bool ReadyToDisarm => (m_Value & 0x04) == 0x04;

        /// <summary>
        /// Gets a value indicating whether ready to [force arm all delay].
        /// </summary>
        /// <value>
        /// <c>true</c> if [ready to [force arm all delay]; otherwise, <c>false</c>.
        /// </value>
        [SoapIgnore]
        [XmlIgnore]
        public bool ReadyToForceArmAllDelay => (m_Value & 0x08) == 0x08;

        /// <summary>
        /// Gets a value indicating whether ready to [force arm all instant].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ready to [force arm all instant]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        [SoapIgnore]
        public bool ReadyToForceArmAllInstant => (m_Value & 0x10) == 0x10;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadyToArmState"/> class.
        /// </summary>
        public ReadyToArmState()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadyToArmState"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ReadyToArmState(byte value)
        {
            // The byte is taken as is, with no check; unknown bits survive and are not rejected.
            m_Value = value;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // This prints the decimal byte, for example "5" for 0x05, not the names of the set
            // flags.
            return m_Value.ToString();
        }
    }
}
