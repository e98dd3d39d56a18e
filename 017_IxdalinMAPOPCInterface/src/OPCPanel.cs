/*
 * Extends the panel so that each device it creates is an OPC wrapper and so that the panel can lay
 * out its OPC address space. The factory overrides return OPCArea, OPCInternalProgram, OPCOutput,
 * OPCPoint and OPCSystemDevice, and the later casts to IOPCDevice and to the concrete types rely
 * on this. OPCInit creates a panel node holding a state leaf and a connection leaf, then
 * initialises the devices in tree or flat layout according to UseTreeView. SetErrorState pushes
 * error states through the same setters, so each change reaches StateChangedHandler.
 */
using System.Collections.Generic;
using System.Linq;

using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Config;
using Ixdalin.MAP.Interface.Enums;
using Ixdalin.MAP.OPC.Interface.Config;
using OpcServerFramework;

namespace Ixdalin.MAP.OPC.Interface
{
    public class OPCPanel : Panel, IOPCDevice
    {
        /// <summary>
        /// Created only when ActiveRefresh is true; otherwise it stays null.
        /// </summary>
        public ActiveRefreshSender ActiveRefreshSender { get; private set; }
        /// <summary>
        /// Read once from Settings in the constructor, so a later settings change does not alter an
        /// existing panel's layout.
        /// </summary>
        public bool UseTreeView { get; private set; }
        private StateType connectionState;
        /// <summary>
        /// Connection status is kept apart from State and reported on ConnectionNode, so the link
        /// and the panel state show as two separate leaves.
        /// </summary>
        public StateType ConnectionState
        {
            get { return connectionState; }
            set 
            { 
                connectionState = value;
                if (StateChangedHandler != null)
                {
                    StateChangedHandler.HandleStateChange(ConnectionNode, value);
                }
            }
        }


        public override StateType State
        {
            get { return base.State; }
            set
            {
                base.State = value;
                
                if (StateChangedHandler != null)
                {
                    StateChangedHandler.HandleStateChange(PanelNode, value);
                }
            }
        }

        public StateChangedHandler StateChangedHandler { get; set; }
        public ICombiLeaf PanelNode { get; private set; }
        public ICombiLeaf ConnectionNode { get; private set; }
        public ICombiItem OPCNode { get; private set; }

        public OPCPanel(string ipAddress, string name, string siid, string userName, string passdword, int realtimePort, int userdatabasePort, string serialNo, string configDir, string fingerPrint, bool activeRefresh)
            : base(ipAddress, name, siid, userName, passdword, realtimePort, userdatabasePort, serialNo, configDir, fingerPrint, activeRefresh)
        {
            UseTreeView = Settings.Instance.UseTreeView;
            if(ActiveRefresh)
            {
                ActiveRefreshSender = new ActiveRefreshSender(this);
            }
        }

        protected override Area CreateArea(string name, string siid, ReadyToArmStateType readyToArmState, int refreshTime)
        {
            return new OPCArea(name, siid, readyToArmState, this, refreshTime);
        }

        protected override InternalProgram CreateInternalProgram(string name, string siid, int number, ReadyToArmStateType readyToArmState, int refreshTime)
        {
            return new OPCInternalProgram(name, siid, number, readyToArmState, this, refreshTime);
        }

        protected override Output CreateOutput(string name, string siid, OutputType outputType, int refreshTime)
        {
            return new OPCOutput(name, siid, outputType, this, refreshTime);
        }

        protected override Point CreatePoint(string name, string siid, PointType pointType, int refreshTime)
        {
            return new OPCPoint(name, siid, pointType, this, refreshTime);
        }

        protected override SystemDevice CreateSystemDevice(string name, string siid, SystemDeviceType systemDeviceType, int refreshTime)
        {
            return new OPCSystemDevice(name, siid, systemDeviceType, this, refreshTime);
        }

        public void OPCInit(ICombiNode combiNode, Dictionary<string, IDetectorType> detectorTypes)
        {
            logger.DebugFormat("OPCInit for {0} called", Name);
            // Both panel leaves sit under this node in either layout.
            OPCNode = combiNode.CreateNewNode(Name);
            PanelNode = ((ICombiNode)OPCNode).CreateNewLeaf(detectorTypes["panel"], Name, Hierarchy.Level1);
            PanelNode.Description = Name;
            ConnectionNode = ((ICombiNode)OPCNode).CreateNewLeaf(detectorTypes["panel"], "Connection", Hierarchy.Level1);
            ConnectionNode.Description = "Connection";

            if (UseTreeView)
            {
                logger.Debug("Creating tree structure for panel");
                CreateTreeOPCStructure(detectorTypes);
            }
            else
            {
                logger.Debug("Creating flat structure for panel");
                CreateOPCStructure(detectorTypes);
            }

            // These are set after the children are built, so Unknown is reported for the panel
            // leaves last.
            State = StateType.Unknown;
            ConnectionState = StateType.Unknown;
        }

        /// <summary>
        /// Marks the connection and the panel as Error and every device as NotSupported, and resets
        /// ready-to-arm to Unknown for areas and internal programs. For an OPCArea this makes two
        /// handler calls: one for its state leaf and one for ReadyToArmNode.
        /// </summary>
        public void SetErrorState()
        {
            ConnectionState = StateType.Error;
            State = StateType.Error;
            foreach (var device in AllDevices)
            {
                device.State = StateType.NotSupported;
                if (device is Area)
                {
                    (device as Area).ReadyToArmState = ReadyToArmStateType.Unknown;
                }
                if (device is InternalProgram)
                {
                    (device as InternalProgram).ReadyToArmState = ReadyToArmStateType.Unknown;
                }
            }
        }

        /// <summary>
        /// In tree layout, internal programs go directly under the panel node at Level1. Each area
        /// gets its own node under the panel, and its ChildDevices are created inside that node.
        /// The typed foreach casts each element of areas to OPCArea and throws InvalidCastException
        /// for any other type.
        /// </summary>
        private void CreateTreeOPCStructure(Dictionary<string, IDetectorType> detectorTypes)
        {
            InitInternalPrograms(detectorTypes);

            foreach (OPCArea area in areas)
            {
                area.OPCInit(OPCNode as ICombiNode, detectorTypes);

                foreach (MapDevice device in area.ChildDevices)
                {
                    var opcDevice = device as IOPCDevice;
                    opcDevice.OPCInit(area.OPCNode as ICombiNode, detectorTypes);
                }
            }
        }

        private void CreateOPCStructure(Dictionary<string, IDetectorType> detectorTypes)
        {
            // In flat layout, every device in AllDevices creates its OPC items directly under the
            // panel node.
            foreach (var device in AllDevices)
            {
                var opcDevice = device as IOPCDevice;
                opcDevice.OPCInit(OPCNode as ICombiNode, detectorTypes);
            }
        }


        private void InitInternalPrograms(Dictionary<string, IDetectorType> detectorTypes)
        {
            foreach (OPCInternalProgram internalProgram in internalPrograms)
            {
                internalProgram.OPCInit(OPCNode as ICombiNode, detectorTypes);
            }
        }


        public List<IOPCDevice> Devices
        {
            get
            {
                // Builds a new list on each call; Cast throws InvalidCastException if any device
                // does not implement IOPCDevice.
                return AllDevices.Cast<IOPCDevice>().ToList();
            }
        }

    }
}
