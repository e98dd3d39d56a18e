/*
 * Kinds of system device, with Area_ArmState and Area_ReadyToSet listed alongside hardware
 * entries. Values are implicit from Battery = 0, so member order fixes each number.
 */
using System;

namespace Ixdalin.MAP.Interface.Enums
{
        [Serializable]
        public enum SystemDeviceType
        {
            Battery,
            PowerSupply,
            GenericLogicalDevice,
            Printer,
            Panel,
            PeripheralBus,
            PSBattery,
            AT2000LD,
            DEModule,
            LSNGateway,
            LSNLoop,
            SystemKeypad,
            LSNAuxPower,
            ArmingDevice,
            Area_ArmState,
            Area_ReadyToSet
        }
}
