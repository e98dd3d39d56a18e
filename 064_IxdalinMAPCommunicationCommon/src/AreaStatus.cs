/*
 * Holds a serializable snapshot of one area's status: an area identifier, arming, entry/exit
 * delay, arm-request and alarm states, a count of bypassed devices, ready-to-arm, mode and summary
 * objects, and fourteen internal-program flags. Every member is a plain get/set pair with no
 * validation or change notification, so callers fill and read the object freely. The
 * internal-program flags can be reached two ways, through fourteen numbered properties or through
 * the indexed Get/Set methods. Both ways read and write the same array, so a change made one way
 * is seen the other way.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable()]
    public class AreaStatus
    {
        private string m_AreaSiid;
        /// <summary>
        /// ReadyToArmState, AreaMode and SummaryState are created together with the instance, so a
        /// fresh AreaStatus returns non-null objects from those getters. Their setters store
        /// whatever they are given without a check, so after assigning null the getter returns
        /// null.
        /// </summary>
        private Ixdalin.MAP.Communication.Common.ReadyToArmState m_ReadyToArmState = new ReadyToArmState();
        /// <summary>
        /// These status values hold their type's default value until a setter runs. Nothing here
        /// keeps them consistent with each other, so a sensible combination depends on the code
        /// that fills this object.
        /// </summary>
        private Ixdalin.MAP.Core.ArmingStateTypes m_ArmingState;
        private Ixdalin.MAP.Core.EntryExitDelayStateTypes m_EntryExitDelayState;
        private Ixdalin.MAP.Core.ArmRequestStateTypes m_ArmRequestState;
        private Ixdalin.MAP.Core.AlarmTypes m_CurrentAlarm;
        /// <summary>
        /// Stored as a byte, so the count ranges from 0 to 255 and larger counts cannot be held.
        /// </summary>
        private byte m_NumDeviceBypassed;
        private Ixdalin.MAP.Communication.Common.AreaMode m_AreaMode = new AreaMode();
        /// <summary>
        /// One flag per internal program, all false on construction. The length is fixed at 14 here
        /// and the array is never replaced, so the only valid zero-based indexes are 0 through 13.
        /// </summary>
        private bool[] m_InternalProgramActive = new bool[14];
        private Ixdalin.MAP.Communication.Common.SummaryState m_SummaryState = new SummaryState();
        public AreaStatus()
        {
        }

        /// <summary>
        /// Null until assigned, and any string is accepted as-is.
        /// </summary>
        public String AreaSiid
        {
            get
            {
                return m_AreaSiid;
            }
            set
            {
                m_AreaSiid = value;
            }
        }

        public Ixdalin.MAP.Core.ArmingStateTypes ArmingState
        {
            get
            {
                return m_ArmingState;
            }
            set
            {
                m_ArmingState = value;
            }
        }

        public ReadyToArmState ReadyToArmState
        {
            get
            {
                return m_ReadyToArmState;
            }
            set
            {
                m_ReadyToArmState = value;
            }
        }

        public Ixdalin.MAP.Core.EntryExitDelayStateTypes EntryExitDelayState
        {
            get
            {
                return m_EntryExitDelayState;
            }
            set
            {
                m_EntryExitDelayState = value;
            }
        }

        public Ixdalin.MAP.Core.ArmRequestStateTypes ArmRequestState
        {
            get
            {
                return m_ArmRequestState;
            }
            set
            {
                m_ArmRequestState = value;
            }
        }

        public Ixdalin.MAP.Core.AlarmTypes CurrentAlarm
        {
            get
            {
                return m_CurrentAlarm;
            }
            set
            {
                m_CurrentAlarm = value;
            }
        }

        public byte NumDeviceBypassed
        {
            get
            {
                return m_NumDeviceBypassed;
            }
            set
            {
                m_NumDeviceBypassed = value;
            }
        }

        public Ixdalin.MAP.Communication.Common.AreaMode AreaMode
        {
            get
            {
                return m_AreaMode;
            }
            set
            {
                m_AreaMode = value;
            }
        }

        /// <summary>
        /// The numbered properties are one-based views over the zero-based array:
        /// InternalProgramNActive reads and writes element N-1. For example, InternalProgram1Active
        /// is element 0 and InternalProgram14Active is element 13.
        /// </summary>
        public bool InternalProgram1Active
        {
            get
            {
                return m_InternalProgramActive[0];
            }
            set
            {
                m_InternalProgramActive[0] = value;
            }
        }

        public bool InternalProgram2Active
        {
            get
            {
                return m_InternalProgramActive[1];
            }
            set
            {
                m_InternalProgramActive[1] = value;
            }
        }

        public bool InternalProgram3Active
        {
            get
            {
                return m_InternalProgramActive[2];
            }
            set
            {
                m_InternalProgramActive[2] = value;
            }
        }

        public bool InternalProgram4Active
        {
            get
            {
                return m_InternalProgramActive[3];
            }
            set
            {
                m_InternalProgramActive[3] = value;
            }
        }

        public bool InternalProgram5Active
        {
            get
            {
                return m_InternalProgramActive[4];
            }
            set
            {
                m_InternalProgramActive[4] = value;
            }
        }

        public bool InternalProgram6Active
        {
            get
            {
                return m_InternalProgramActive[5];
            }
            set
            {
                m_InternalProgramActive[5] = value;
            }
        }

        public bool InternalProgram7Active
        {
            get
            {
                return m_InternalProgramActive[6];
            }
            set
            {
                m_InternalProgramActive[6] = value;
            }
        }

        public bool InternalProgram8Active
        {
            get
            {
                return m_InternalProgramActive[7];
            }
            set
            {
                m_InternalProgramActive[7] = value;
            }
        }

        public bool InternalProgram9Active
        {
            get
            {
                return m_InternalProgramActive[8];
            }
            set
            {
                m_InternalProgramActive[8] = value;
            }
        }

        public bool InternalProgram10Active
        {
            get
            {
                return m_InternalProgramActive[9];
            }
            set
            {
                m_InternalProgramActive[9] = value;
            }
        }

        public bool InternalProgram11Active
        {
            get
            {
                return m_InternalProgramActive[10];
            }
            set
            {
                m_InternalProgramActive[10] = value;
            }
        }

        public bool InternalProgram12Active
        {
            get
            {
                return m_InternalProgramActive[11];
            }
            set
            {
                m_InternalProgramActive[11] = value;
            }
        }

        public bool InternalProgram13Active
        {
            get
            {
                return m_InternalProgramActive[12];
            }
            set
            {
                m_InternalProgramActive[12] = value;
            }
        }

        public bool InternalProgram14Active
        {
            get
            {
                return m_InternalProgramActive[13];
            }
            set
            {
                m_InternalProgramActive[13] = value;
            }
        }

        /// <summary>
        /// Takes a zero-based index, so GetInternalProgramActive(4) returns the same flag as
        /// InternalProgram5Active. There is no range check here, so an index below 0 or above 13
        /// throws IndexOutOfRangeException from the array access.
        /// </summary>
        public bool GetInternalProgramActive(int index)
        {
            return m_InternalProgramActive[index];
        }

        /// <summary>
        /// Writes into the same array the numbered properties use, so SetInternalProgramActive(13,
        /// true) makes InternalProgram14Active return true. An index outside 0 to 13 throws
        /// IndexOutOfRangeException and leaves every flag unchanged.
        /// </summary>
        public void SetInternalProgramActive(int index, bool value)
        {
            m_InternalProgramActive[index] = value;
        }

        public Ixdalin.MAP.Communication.Common.SummaryState SummaryState
        {
            get
            {
                return m_SummaryState;
            }
            set
            {
                m_SummaryState = value;
            }
        }
    }

}
