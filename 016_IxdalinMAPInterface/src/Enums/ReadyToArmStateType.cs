/*
 * Arming readiness states; default(0) is ReadyToArm, not None or Unknown.
 */
using System;

namespace Ixdalin.MAP.Interface.Enums
{
        [Serializable]
        public enum ReadyToArmStateType 
        {
            ReadyToArm,
            ReadyToDisarm,
            NotReadyToArm,
            None,
            Unknown
        }
}
