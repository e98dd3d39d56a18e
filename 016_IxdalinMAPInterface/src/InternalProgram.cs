/*
 * Models a numbered internal program on a panel as a MapDevice that can be armed or disarmed. The
 * constructor passes the identity, panel and refresh time to the base class and adds Armed and
 * Disarmed to the device's allowed states. Arm and Disarm each send an on or off command through
 * the inherited Connection, addressed by Siid and the program number.
 */
using System;
using System.Xml.Serialization;
using Ixdalin.MAP.Interface.Enums;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Interface
{
    [Serializable]
    public class InternalProgram : MapDevice
    {
        #region Private Fields
        private ReadyToArmStateType readyToArmState;
        private int number;
        #endregion
        #region Constructor
        public InternalProgram(string name, string siid, int number, ReadyToArmStateType readyToArmState, Panel panel, int refreshTime)
            : base(name, siid, panel, refreshTime) 
        {
			logger = log4net.LogManager.GetLogger(typeof(InternalProgram));
			ReadyToArmState = readyToArmState;
            Number = number;

            this.allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.Armed);
            this.allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.Disarmed);
        }
        #endregion
        #region Public Properties
        public int Number
        {
            get { return this.number; }
            // Number can be set only inside this class, so it keeps the value given to the
            // constructor.
            private set { this.number = value; }
        }
        public ReadyToArmStateType ReadyToArmState
        {
            get { return this.readyToArmState; }
            set { this.readyToArmState = value; }
        }
        #endregion
        #region Public Methods
        public void Arm()
        {
            // The program number is sent as one byte, so in an unchecked context a Number of 258
            // goes out as 2.
            byte progNo = (byte)this.Number;
            this.Connection.InternalProgram(OnOffConditionTypes.On, this.Siid, progNo);
			logger.DebugFormat("Internal program {0} armed.", this.Siid);
        }
        public void Disarm()
        {
            byte progNo = (byte)this.Number;
            // Same command as Arm, with the Off condition instead of On.
            this.Connection.InternalProgram(OnOffConditionTypes.Off, this.Siid, progNo);
			logger.DebugFormat("Internal program {0} disarmed.", this.Siid);
        }
        #endregion
    }
}
