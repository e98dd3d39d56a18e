/*
 * Models one panel point as a MapDevice whose permitted states depend on its PointType, and sends
 * bypass, block, walk-test and status-request commands for it through the inherited Connection.
 * The constructor fills allowedStates with five states shared by every point, plus a group chosen
 * by type. Each command method asks the Panel for the area siids that hold this point's siid and
 * sends one command per area. A point in three areas therefore gets three commands, and a point in
 * no area gets none. Enable and Disable follow their commands with RefreshState, which picks the
 * status request by point type.
 */
using System;
using System.Collections.Generic;
using Ixdalin.MAP.Interface.Enums;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Interface
{
    [Serializable]
    public class Point : MapDevice
    {
        public Point(string name, string siid, PointType pointType, Panel panel, int refreshTime)
            : base(name, siid, panel, refreshTime)
        {
            // A logger keyed to Point, so the debug lines from the command methods below are
            // attributed to this type.
            this.logger = log4net.LogManager.GetLogger(typeof(Point));
            this.PointType = pointType;

            // These five states are allowed for every point type. The switch below has no default,
            // so a PointType without a case keeps only these five.
            allowedStates.Add(StateType.Bypass);
            allowedStates.Add(StateType.Disabled);
            allowedStates.Add(StateType.Fault);
            allowedStates.Add(StateType.Trouble);
            allowedStates.Add(StateType.Active);

            // Adds the type-specific states on top of the common five. For example, an
            // IntrusionPoint adds eight more, from IntrusionAlarm through Verification, giving
            // thirteen.
            switch (PointType)
            {
                // Arming devices get Armed, Disarmed and Duress but, unlike the other cases, no
                // Normal or WalkTest state.
                case PointType.ArmingDevice:
                    allowedStates.Add(StateType.Armed);
                    allowedStates.Add(StateType.Disarmed);
                    allowedStates.Add(StateType.TamperExternal);
                    allowedStates.Add(StateType.TamperInternal);
                    allowedStates.Add(StateType.Duress);
                    break;
                case PointType.FirePoint:
                    allowedStates.Add(StateType.Armed);
                    allowedStates.Add(StateType.Disarmed);
                    allowedStates.Add(StateType.FireExternal);
                    allowedStates.Add(StateType.FireInternal);
                    allowedStates.Add(StateType.Normal);
                    allowedStates.Add(StateType.WalkTest);
                    allowedStates.Add(StateType.Verification);
                    break;
                // Hold-up and duress points fall through to share one identical set of states.
                case PointType.HoldUpPoint:
                case PointType.DuressPoint:
                    allowedStates.Add(StateType.Duress);
                    allowedStates.Add(StateType.Holdup);
                    allowedStates.Add(StateType.Normal);
                    allowedStates.Add(StateType.TamperExternal);
                    allowedStates.Add(StateType.TamperInternal);
                    allowedStates.Add(StateType.WalkTest);
                    break;
                case PointType.IntrusionPoint:
                    allowedStates.Add(StateType.IntrusionAlarm);
                    allowedStates.Add(StateType.Antimask);
                    allowedStates.Add(StateType.InternalAlarm);
                    allowedStates.Add(StateType.Normal);
                    allowedStates.Add(StateType.TamperExternal);
                    allowedStates.Add(StateType.TamperInternal);
                    allowedStates.Add(StateType.WalkTest);
                    allowedStates.Add(StateType.Verification);
                    break;
                case PointType.TechnicalPoint:
                    allowedStates.Add(StateType.Normal);
                    allowedStates.Add(StateType.TamperExternal);
                    allowedStates.Add(StateType.TamperInternal);
                    allowedStates.Add(StateType.TechnicalAlarm);
                    allowedStates.Add(StateType.WalkTest);
                    allowedStates.Add(StateType.Verification);
                    allowedStates.Add(StateType.InternalAlarm);
                    break;
                case PointType.TroublePoint:
                    allowedStates.Add(StateType.Normal);
                    allowedStates.Add(StateType.TamperExternal);
                    allowedStates.Add(StateType.TamperInternal);
                    allowedStates.Add(StateType.WalkTest);
                    allowedStates.Add(StateType.Verification);
                    break;
                // Expansion modules get only Normal and the two tamper states, with no WalkTest or
                // Verification.
                case PointType.ExpansionModule:
                    allowedStates.Add(StateType.Normal);
                    allowedStates.Add(StateType.TamperExternal);
                    allowedStates.Add(StateType.TamperInternal);
                    break;
                case PointType.BoltPoint:
                    allowedStates.Add(StateType.Normal);
                    allowedStates.Add(StateType.TamperExternal);
                    allowedStates.Add(StateType.TamperInternal);
                    allowedStates.Add(StateType.WalkTest);
                    allowedStates.Add(StateType.Verification);
                    break;
                case PointType.Tamper:
                    allowedStates.Add(StateType.Normal);
                    allowedStates.Add(StateType.TamperExternal);
                    allowedStates.Add(StateType.TamperInternal);
                    allowedStates.Add(StateType.WalkTest);
                    allowedStates.Add(StateType.Verification);
                    break;
            }
        }

        /// <summary>
        /// Set only by the constructor. It fixes both the allowed states and which status request
        /// RefreshState sends.
        /// </summary>
        public PointType PointType { get; private set; }

        /// <summary>
        /// Bypasses the point
        /// </summary>
        public void Bypass()
        {
            // Sends one bypass command per area containing this point. Unlike Enable and Disable,
            // it does not refresh the state afterwards.
            foreach (String area in this.Panel.GetAreaSiidsForDeviceSiid(this.Siid))
            {
                Connection.BypassPoint(ConditionTypes.On, area, this.Siid);
                logger.DebugFormat("Point {0} in area {1} set to bypass", this.Siid, area);
            }
        }

        /// <summary>
        /// Unbypasses the point
        /// </summary>
        public void UnBypass()
        {
            foreach (String area in this.Panel.GetAreaSiidsForDeviceSiid(this.Siid))
            {
                // Logging both before and after the call means a BypassPoint call that throws
                // leaves only the first line for that area.
                logger.DebugFormat("Point {0} in area {1} setting to unbypass", this.Siid, area);
                Connection.BypassPoint(ConditionTypes.Off, area, this.Siid);
                logger.DebugFormat("Point {0} in area {1} set to unbypass", this.Siid, area);
            }
        }

        /// <summary>
        /// Enables the point
        /// </summary>
        public void Enable()
        {
            // Fetched once, so the count check and the loop use the same list of areas.
            List<String> areasForPoint = this.Panel.GetAreaSiidsForDeviceSiid(this.Siid);
            // With no areas, nothing is sent and no refresh is requested; only the debug line is
            // written.
            if (areasForPoint.Count > 0)
            {
                foreach (String area in areasForPoint)
                {
                    // Enabling is expressed as switching the block condition Off. Disable uses On
                    // for the same call.
                    Connection.BlockPoint(ConditionTypes.Off, area, this.Siid);
                    logger.DebugFormat("Point {0} in area {1} set to enabled", this.Siid, area);
                }
                // A single status request after all areas are unblocked, not one per area.
                this.RefreshState();
            }
            else logger.DebugFormat("Point {0} can not be enabled because not belonging to an area", this.Siid);
        }

        /// <summary>
        /// Disables the point
        /// </summary>
        public void Disable()
        {
            List<String> areasForPoint = this.Panel.GetAreaSiidsForDeviceSiid(this.Siid);
            if (areasForPoint.Count > 0)
            {
                foreach (String area in areasForPoint)
                {
                    // Mirrors Enable, with the block condition On. The refresh below likewise runs
                    // once, after every area.
                    Connection.BlockPoint(ConditionTypes.On, area, this.Siid);
                    logger.DebugFormat("Point {0} in area {1} set to disabled", this.Siid, area);
                }
                this.RefreshState();
            }
            else logger.DebugFormat("Point {0} can not be set to disabled because not belonging to an area", this.Siid);
        }

        /// <summary>
        /// Turn walktest on
        /// </summary>
        public void WalkTestOn()
        {
            foreach (String area in this.Panel.GetAreaSiidsForDeviceSiid(this.Siid))
            {
                // Walk test uses OnOffConditionTypes rather than the ConditionTypes used by the
                // bypass and block commands. There is no refresh, and with no areas nothing is
                // logged.
                Connection.WalkTest(OnOffConditionTypes.On, area, this.Siid);
                logger.DebugFormat("Point {0} in area {1} set to walktest", this.Siid, area);
            }
        }

        /// <summary>
        /// Turn the walktest off
        /// </summary>
        public void WalkTestOff()
        {
            foreach (String area in this.Panel.GetAreaSiidsForDeviceSiid(this.Siid))
            {
                Connection.WalkTest(OnOffConditionTypes.Off, area, this.Siid);
                logger.DebugFormat("Point {0} in area {1} set to walktest off", this.Siid, area);
            }
        }

        /// <summary>
        /// Requests the state of the point
        /// </summary>
        public override void RefreshState()
        {
            logger.DebugFormat("Requesting point state for point {0}", this.Siid);
            // Arming devices need their own status request. Every other type, including any
            // without a constructor case, uses the generic point request.
            switch (this.PointType)
            {
                case PointType.ArmingDevice:
                    Connection.RequestArmingDeviceStatus(Siid);
                    break;
                default:
                    Connection.RequestPointStatus(Siid);
                    break;
            }
        }
    }
}
