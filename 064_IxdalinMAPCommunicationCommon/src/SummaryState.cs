using System;
using System.Xml.Serialization;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the SummaryState.
    /// </summary>
    [Serializable]
    public class SummaryState
    {
        /// <summary>
        /// Defines the m_Value.
        /// </summary>
        private int m_Value;

        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        public int Value { get => m_Value;
            // This holds the whole summary bit mask. Each flag below tests one bit, from 0x01 up
            // to 0x1000, so only the low 13 bits mean anything here.
            set => m_Value = value;
        }

        /// <summary>
        /// Gets the AlarmActive.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        public bool AlarmActive => (m_Value & 0x01) == 0x01;

        /// <summary>
        /// Gets the TroubleActive.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        public bool TroubleActive => (m_Value & 0x02) == 0x02;

        /// <summary>
        /// Gets the TamperActive.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        public bool TamperActive => (m_Value & 0x04) == 0x04;

        /// <summary>
        /// Gets the MissingActive.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        public bool MissingActive => (m_Value & 0x08) == 0x08;

        /// <summary>
        /// Gets the FireAlarmActive.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        public bool FireAlarmActive => (m_Value & 0x10) == 0x10;

        /// <summary>
        /// Gets the FireVerifiedAlarmActive.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        public bool FireVerifiedAlarmActive => (m_Value & 0x20) == 0x20;

        /// <summary>
        /// Gets the FireTroubleActive.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        public bool FireTroubleActive => (m_Value & 0x40) == 0x40;

        /// <summary>
        /// Gets the FireSupervisoryActive.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        public bool FireSupervisoryActive => (m_Value & 0x80) == 0x80;

        /// <summary>
        /// Gets the IntrusionAlarmActive.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        public bool IntrusionAlarmActive => (m_Value & 0x100) == 0x100;

        /// <summary>
        /// Gets the IntrusionVerifiedAlarmActive.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        public bool IntrusionVerifiedAlarmActive => (m_Value & 0x200) == 0x200;

        /// <summary>
        /// Gets the IntrusionTroubleActive.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        public bool IntrusionTroubleActive => (m_Value & 0x400) == 0x400;

        /// <summary>
        /// Gets the IntrusionTamperActive.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        public bool IntrusionTamperActive => (m_Value & 0x800) == 0x800;

        /// <summary>
        /// Gets the IntrusionMissingActive.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        public bool IntrusionMissingActive => (m_Value & 0x1000) == 0x1000;

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryState"/> class.
        /// </summary>
        public SummaryState()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryState"/> class.
        /// </summary>
        /// <param name="value">The value<see cref="int"/>.</param>
        public SummaryState(int value)
        {
            // Any int is accepted. For example, 0x111 sets AlarmActive, FireAlarmActive and
            // IntrusionAlarmActive.
            m_Value = value;
        }
    }
}
