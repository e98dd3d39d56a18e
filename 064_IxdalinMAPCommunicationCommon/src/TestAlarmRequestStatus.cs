using System;
using Ixdalin.MAP.Core;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the TestAlarmRequestStatus.
    /// </summary>
    [Serializable]
    public class TestAlarmRequestStatus
    {
        /// <summary>
        /// Defines the m_SIID.
        /// </summary>
        private string m_SIID;

        /// <summary>
        /// Defines the m_TestAlarmRequestStatusTypes.
        /// </summary>
        private TestAlarmRequestStatusTypes m_TestAlarmRequestStatusTypes;

        /// <summary>
        /// Gets or sets the TestAlarmRequestStatusTypes.
        /// </summary>
        public TestAlarmRequestStatusTypes TestAlarmRequestStatusTypes { get => m_TestAlarmRequestStatusTypes;
            // A plain settable carrier; nothing checks that the status value is a defined member
            // of the enum.
            set => m_TestAlarmRequestStatusTypes = value;
        }

        /// <summary>
        /// SIID is an unchecked string and may be null.
        /// </summary>
        public string SIID { get => m_SIID;
            set => m_SIID = value;
        }
    }
}
