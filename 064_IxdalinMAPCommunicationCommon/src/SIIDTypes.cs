using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// All defined SIID types. This set applies only to belts and suspenders SII type assignment, not to MAP attributes.
    /// </summary>
    [Serializable]
    public enum SIIDTypes : ushort
    {
        /// <summary>
        /// Panel-side types start at 0x1001 and run without gaps to 0x101D. Only Unknown is 0, so a
        /// default value reads as Unknown. These apply to SII type assignment only, not to MAP
        /// attributes.
        /// </summary>
        Unknown = 0x0000,
        Panel = 0x1001,
        Manager = 0x1002,
        Container = 0x1003,
        Transient = 0x1004,
        Group = 0x1005,
        Module = 0x1006,
        Point = 0x1007,
        MHAPI = 0x1008,
        Area = 0x1009,
        DetectorZone = 0x100A,
        ControlPanelArea = 0x100B,
        ResetGroup = 0x100C,
        Communicator = 0x100D,
        Output = 0x100E,
        PeripheralBus = 0x100F,
        Gateway = 0x1010,
        System = 0x1011,
        UserInterface = 0x1012,
        SystemKeypad = 0x1013,
        Simulator = 0x1014,
        ArmingDevice = 0x1015,
        Coordinator = 0x1016,
        Schedule = 0x1017,
        TimeWindow = 0x1018,
        PowerSupply = 0x1019,
        Printer = 0x101A,
        LPR = 0x101B,
        InternalProgram = 0x101C,
        Keyswitch = 0x101D,
    }
}
