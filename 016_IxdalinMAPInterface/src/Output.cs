/*
 * Models an output point on a panel and turns each operation into commands sent over the inherited
 * Connection. Bypass, unbypass, enable and disable look up every area the panel lists for this
 * device's Siid and send one point command per area, so a device the panel places in no area gets
 * no command. Enable, disable, activate and deactivate then call RefreshState, which sends a
 * status request for the Siid; bypass and unbypass do not.
 */
using System;
using Ixdalin.MAP.Interface.Enums;


namespace Ixdalin.MAP.Interface
{
    [Serializable]
    public class Output : MapDevice
    {
        /// <summary>
        /// Passes name, Siid, panel and refresh time to the base, then replaces the logger and adds
        /// to the inherited allowedStates the seven states this output may report.
        /// </summary>
        public Output(string name, string siid, OutputType outputType, Panel panel, int refreshTime)
            :
            base(name, siid, panel, refreshTime)
        {
            logger = log4net.LogManager.GetLogger(typeof(Output));
            OutputType = outputType;

            allowedStates.Add(StateType.Active);
            allowedStates.Add(StateType.Normal);
            allowedStates.Add(StateType.Disabled);
            allowedStates.Add(StateType.Fault);
            allowedStates.Add(StateType.TamperExternal);
            allowedStates.Add(StateType.TamperInternal);
            allowedStates.Add(StateType.Trouble);
        }

        private OutputType outputType;

        public OutputType OutputType
        {
            get { return outputType; }
            set { outputType = value; }
        }

        /// <summary>
        /// Sets the output device in bypass mode. 
        /// </summary>
        public void Bypass()
        {
            // Each call passes the bypassed condition, then the area Siid, then the device Siid;
            // UnBypass uses the same order with the not-bypassed condition.
            foreach (string item in Panel.GetAreaSiidsForDeviceSiid(Siid))
            {
                Connection.BypassPoint(Ixdalin.MAP.Communication.Common.ConditionTypes.ConditionTypeContactsBypassed, item, Siid);
                logger.DebugFormat("Output device {0} in area {1} set to bypass.", Siid, item);
            }
        }

        /// <summary>
        /// Sets the output device in unbypass mode.
        /// </summary>
        public void UnBypass()
        {
            foreach (string item in Panel.GetAreaSiidsForDeviceSiid(Siid))
            {
                Connection.BypassPoint(Ixdalin.MAP.Communication.Common.ConditionTypes.ConditionTypeContactsNotBypassed, item, Siid);
                logger.DebugFormat("Output device {0} in area {1} set to unbypass.", Siid, item);
            }
        }

        /// <summary>
        /// Enabled modules
        /// </summary>
        public void Enable()
        {
            // Enabling is a deblock command, and Disable sends the blocked condition with the same
            // arguments; both finish with a status request so the device's state can be updated.
            foreach (string item in this.Panel.GetAreaSiidsForDeviceSiid(this.Siid))
            {
                Connection.BlockPoint(Ixdalin.MAP.Communication.Common.ConditionTypes.ConditionTypeContactsDeblocked, item, this.Siid);
                logger.DebugFormat("Output {0} in area {1} set to enabled", this.Siid, item);
            }
            RefreshState();

        }

        /// <summary>
        /// Disabled modules
        /// </summary>
        public void Disable()
        {
            foreach (string item in this.Panel.GetAreaSiidsForDeviceSiid(this.Siid))
            {
                Connection.BlockPoint(Ixdalin.MAP.Communication.Common.ConditionTypes.ConditionTypeContactsBlocked, item, this.Siid);
                logger.DebugFormat("Output {0} in area {1} set to Disabled", this.Siid, item);
            }
            RefreshState();
        }

        /// <summary>
        /// Activates the output with the pattern that suits its output type.
        /// </summary>
        public void Activate()
        {
            Ixdalin.MAP.Communication.Common.OutputPatternTypes pattern;
            // Speaker outputs get the NoCoughing pattern and every other output type gets On; a
            // Speaker output therefore sends NoCoughing with its Siid.
            if (OutputType == OutputType.Speaker)
            {
                pattern = Ixdalin.MAP.Communication.Common.OutputPatternTypes.NoCoughing;
            }
            else
            {
                pattern = Ixdalin.MAP.Communication.Common.OutputPatternTypes.On;
            }
            Connection.ChangeOutputState(pattern, Siid);
            logger.DebugFormat("Output {0} set to pattern {1}", Siid, pattern);
            RefreshState();
        }
        
        /// <summary>
        /// Deactivates the output by setting the off pattern.
        /// </summary>
        public void Deactivate()
        {
            // Off is sent for every output type, speakers included.
            Connection.ChangeOutputState(Ixdalin.MAP.Communication.Common.OutputPatternTypes.Off, Siid);            
            logger.DebugFormat("Output {0} changed to pattern {1}", Siid, Ixdalin.MAP.Communication.Common.OutputPatternTypes.Off);
            RefreshState();
        }

        /// <summary>
        /// Only sends the status request for this Siid; this method does not itself change any
        /// state on the device.
        /// </summary>
        public override void RefreshState()
        {
            logger.DebugFormat("Requesting output state for {0}", this.Siid);
            Connection.RequestOutputStatus(this.Siid);
        }

    }
}
