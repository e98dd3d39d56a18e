/*
 * Wraps a SystemDevice as one Level2 OPC leaf built from the "systemdevice" detector type. The
 * State override stores the value in the base class, then reports it for that leaf through
 * StateChangedHandler when one is set. Before OPCInit, OPCNode is null, so the handler would
 * receive a null leaf.
 */
using System.Collections.Generic;
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Enums;
using OpcServerFramework;

namespace Ixdalin.MAP.OPC.Interface
{
    public class OPCSystemDevice : SystemDevice, IOPCDevice
    {
        public OPCSystemDevice(string name, string siid, SystemDeviceType systemDeviceType, Panel panel, int refreshTime)
            : base(name, siid, systemDeviceType, panel, refreshTime)
        { }

        public override StateType State
        {
            get { return base.State; }
            set 
            {
                base.State = value;

                if (StateChangedHandler != null)
                {
                    StateChangedHandler.HandleStateChange(OPCNode as ICombiLeaf, value);
                }
            }
        }

        public StateChangedHandler StateChangedHandler { get; set; }
        public ICombiItem OPCNode { get; private set; }
        public IAeCategory Category { get; set; }

        public void OPCInit(ICombiNode combiNode, Dictionary<string, IDetectorType> detectorTypes)
        {
            OPCNode = combiNode.CreateNewLeaf(detectorTypes["systemdevice"], Name, Hierarchy.Level2);
            ((ICombiLeaf)OPCNode).Description = Name;

            // Gives the leaf a defined state as soon as it is created.
            State = StateType.Unknown;
        }
    }
}
