/*
 * Drives one system device on a panel: it registers the states the device can take and sends its
 * bypass, unbypass, enable and disable commands once for each area that the panel maps the device
 * to. Each command gets the area siids from Panel and makes one Connection call per area. Enable
 * and Disable then refresh the device state, or only log when the device has no area. RefreshState
 * adds a deactivate-status request for keypads on top of the base refresh.
 */
using PostSharp.Aspects;
using System;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Core.Aspects;
using Ixdalin.MAP.Interface.Enums;

namespace Ixdalin.MAP.Interface
{
    [Serializable]
    [PostSharpExceptionAspect]
    public class SystemDevice : MapDevice
    {
        public SystemDevice(string name, string siid, Ixdalin.MAP.Interface.Enums.SystemDeviceType systemDeviceType, Panel panel, int refreshTime)
            : base(name, siid, panel, refreshTime)
        {
            logger = log4net.LogManager.GetLogger(typeof(SystemDevice));
            SystemDeviceType = systemDeviceType;
            // Eleven states are registered in the constructor, so the set is complete before any
            // command or refresh runs.
            allowedStates.Add(StateType.Normal);
            allowedStates.Add(StateType.Bypass);
            allowedStates.Add(StateType.Disabled);
            allowedStates.Add(StateType.TamperExternal);
            allowedStates.Add(StateType.TamperInternal);
            allowedStates.Add(StateType.Fault);
            allowedStates.Add(StateType.Duress);
            allowedStates.Add(StateType.Trouble);
            allowedStates.Add(StateType.Deactivated);
            allowedStates.Add(StateType.TroubleAndDeactivated);
            allowedStates.Add(StateType.Active);
        }
        public SystemDeviceType SystemDeviceType { get; private set; }
        /// <summary>
        /// With no areas the loop sends and logs nothing, and unlike Enable and Disable no state
        /// refresh follows.
        /// </summary>
        public void Bypass()
        {
            foreach (var siid in Panel.GetAreaSiidsForDeviceSiid(Siid))
            {
                Connection.BypassPoint(ConditionTypes.Bypass, siid, Siid);
                logger.DebugFormat("System device {0} in area {1} set to bypass.", Siid, siid);
            }
        }
        public void UnBypass()
        {
            foreach (var siid in Panel.GetAreaSiidsForDeviceSiid(Siid))
            {
                Connection.BypassPoint(ConditionTypes.UnBypass, siid, Siid);
                logger.DebugFormat("System device {0} in area {1} set to unbypass.", Siid, siid);
            }
        }
        /// <summary>
        /// Uses BlockPoint with the UnBypass condition, not BypassPoint; for a device in areas 1
        /// and 2 this makes two BlockPoint calls, then one RefreshState after the loop.
        /// </summary>
        public void Enable()
        {
            var areaIds = Panel.GetAreaSiidsForDeviceSiid(Siid);
            if (areaIds.Count != 0)
            {
                foreach (var areaId in areaIds)
                {
                    Connection.BlockPoint(ConditionTypes.UnBypass, areaId, Siid);
                    logger.DebugFormat("System device {0} in area {1} set to enabled", Siid, areaId);
                }
                RefreshState();
            }
            else
            {
                logger.DebugFormat("System device {0} can not be enabled, because not belonging to an area", Siid);
            }
        }
        public void Disable()
        {
            var areaIds = Panel.GetAreaSiidsForDeviceSiid(Siid);
            if (areaIds.Count != 0)
            {
                foreach (var areaId in areaIds)
                {
                    // Disabling is BlockPoint with the Bypass condition, the mirror of Enable.
                    Connection.BlockPoint(ConditionTypes.Bypass, areaId, Siid);
                    logger.DebugFormat("System device {0} in area {1} set to disabled", Siid, areaId);
                }
                RefreshState();
            }
            else
            {
                logger.DebugFormat("System device {0} can not be disabled, because not belonging to an area", Siid);
            }
        }
        public override void RefreshState()
        {
            base.RefreshState();
            // Only keypads send the extra deactivate-status request, and only after the base
            // refresh has run.
            if (SystemDeviceType == SystemDeviceType.SystemKeypad)
            {
                Connection.RequestDeactivateStatus(Siid);
            }
        }
    }
}
