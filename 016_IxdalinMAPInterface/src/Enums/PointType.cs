/*
 * Kinds of point, implicitly numbered; IntrusionPoint is 0 and so is the default of any unset
 * field.
 */
using System;

namespace Ixdalin.MAP.Interface.Enums
{
        [Serializable]
        public enum PointType
        {
            IntrusionPoint,
            HoldUpPoint,
            FirePoint,
            TechnicalPoint,
            ArmingDevice,
            TroublePoint,
            ExpansionModule,
            BoltPoint,
            DuressPoint,
            Tamper
        }
}
