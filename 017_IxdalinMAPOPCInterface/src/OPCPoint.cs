/*
 * Wraps a Point as one Level2 OPC leaf. OPCInit creates the leaf from the "point" detector type,
 * labels it with the name and sets State to Unknown. Each later State assignment is stored in the
 * base class, then sent to StateChangedHandler with the leaf if a handler is set.
 */
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Enums;
using OpcServerFramework;
using System.Collections.Generic;

namespace Ixdalin.MAP.OPC.Interface
{
    public class OPCPoint : Point, IOPCDevice
    {
        public OPCPoint(string name, string siid, PointType pointType, Panel panel, int refreshTime)
            : base(name, siid, pointType, panel, refreshTime)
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

        public void OPCInit(ICombiNode combiNode, Dictionary<string, IDetectorType> detectorTypes)
        {
            OPCNode = combiNode.CreateNewLeaf(detectorTypes["point"], Name, Hierarchy.Level2);
            ((ICombiLeaf)OPCNode).Description = Name;

            // Reported only if StateChangedHandler was set before OPCInit.
            State = StateType.Unknown;
        }
    }
}
