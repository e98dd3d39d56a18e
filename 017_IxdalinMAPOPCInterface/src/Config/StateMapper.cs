using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;
using Ixdalin.MAP.Interface.Enums;
using log4net;
using OpcServerFramework;

namespace Ixdalin.MAP.OPC.Interface.Config
{
    /// <summary>
    /// Maps the states of the MAP devices to the state numbers the OPC items carry, as the start-parameters file
    /// (app setting "startParameters") lists them: mapopc/states/state and mapopc/readytoarmstates/readytoarmstate, each
    /// with the state's name (<see cref="StateConstants"/>) and its number as value.
    /// </summary>
    public class StateMapper
    {
        private static readonly object InstanceLock = new object();
        private static StateMapper instance;

        private static readonly Dictionary<StateType, string> StateNames = new Dictionary<StateType, string>
        {
            { StateType.IntrusionAlarm, StateConstants.IntrusionAlarm },
            { StateType.Active, StateConstants.Active },
            { StateType.Deactivated, StateConstants.Deactivated },
            { StateType.Antimask, StateConstants.Antimask },
            { StateType.InternalAlarm, StateConstants.InternalAlarm },
            { StateType.Normal, StateConstants.Normal },
            { StateType.Bypass, StateConstants.Bypass },
            { StateType.Disabled, StateConstants.Disabled },
            { StateType.WalkTest, StateConstants.WalkTest },
            { StateType.TamperInternal, StateConstants.TamperInternal },
            { StateType.TamperExternal, StateConstants.TamperExternal },
            { StateType.Fault, StateConstants.Fault },
            { StateType.Holdup, StateConstants.HoldUp },
            { StateType.Duress, StateConstants.Duress },
            { StateType.FireInternal, StateConstants.FireInternal },
            { StateType.FireExternal, StateConstants.FireExternal },
            { StateType.Armed, StateConstants.Armed },
            { StateType.Disarmed, StateConstants.Disarmed },
            { StateType.TechnicalAlarm, StateConstants.TechnicalAlarm },
            { StateType.Verification, StateConstants.Verification },
            { StateType.InstallerMode, StateConstants.InstallerMode },
            { StateType.Unknown, StateConstants.Unknown },
            { StateType.PE, StateConstants.PE },
            { StateType.P4, StateConstants.P4 },
            { StateType.G8, StateConstants.G8 },
            { StateType.Trouble, StateConstants.Trouble },
            { StateType.TroubleAndDeactivated, StateConstants.TroubleAndDeactivated },
            { StateType.Busy, StateConstants.Busy }
        };

        private static readonly Dictionary<ReadyToArmStateType, string> ReadyToArmStateNames = new Dictionary<ReadyToArmStateType, string>
        {
            { ReadyToArmStateType.ReadyToArm, StateConstants.ReadyToArm },
            { ReadyToArmStateType.ReadyToDisarm, StateConstants.ReadyToDisarm },
            { ReadyToArmStateType.NotReadyToArm, StateConstants.NotReadyToArm },
            { ReadyToArmStateType.None, StateConstants.None },
            { ReadyToArmStateType.Unknown, StateConstants.Unknown }
        };

        private readonly ILog logger = LogManager.GetLogger(typeof(StateMapper));
        private readonly Dictionary<string, int> states = new Dictionary<string, int>();
        private readonly Dictionary<string, int> readyToArmStates = new Dictionary<string, int>();

        private StateMapper(string startParametersFile)
        {
            var doc = new XmlDocument();
            doc.Load(startParametersFile);
            Read(doc, "mapopc/states/state", states);
            Read(doc, "mapopc/readytoarmstates/readytoarmstate", readyToArmStates);
        }

        public static StateMapper GetInstance()
        {
            lock (InstanceLock)
            {
                if (instance == null)
                {
                    var startParameters = ConfigurationManager.AppSettings["startParameters"];
                    instance = new StateMapper(string.IsNullOrEmpty(Path.GetDirectoryName(startParameters))
                        ? Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), startParameters)
                        : startParameters);
                }
                return instance;
            }
        }

        /// <summary>
        /// The number of a device state; a state without a name in <see cref="StateConstants"/> goes by its own name
        /// (e.g. "PL", "Error").
        /// </summary>
        public BisState GetStateNumber(StateType stateType)
        {
            string name;
            return Lookup(states, StateNames.TryGetValue(stateType, out name) ? name : stateType.ToString());
        }

        public BisState GetReadyToArmStateNumber(ReadyToArmStateType readyToArmStateType)
        {
            return Lookup(readyToArmStates, ReadyToArmStateNames[readyToArmStateType]);
        }

        private BisState Lookup(Dictionary<string, int> numbers, string name)
        {
            int number;
            if (numbers.TryGetValue(name, out number))
            {
                return (BisState)number;
            }
            logger.WarnFormat("State {0} has no number in the start parameters file", name);
            return BisState.Unknown;
        }

        private static void Read(XmlDocument doc, string path, Dictionary<string, int> numbers)
        {
            foreach (XmlNode node in doc.SelectNodes(path))
            {
                numbers[node.Attributes["name"].Value] = Convert.ToInt32(node.Attributes["value"].Value);
            }
        }
    }
}
