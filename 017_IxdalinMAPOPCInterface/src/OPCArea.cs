/*
 * Wraps an Area so that its state and its ready-to-arm state appear as OPC leaves. OPCInit builds
 * them under the given node, either as a sub-node holding two leaves (tree view) or as two sibling
 * leaves (flat view), then sets both states to Unknown. The overridden setters store the value in
 * the base class and pass it to StateChangedHandler with the matching leaf. Before OPCInit the
 * leaves are null, and with no handler set a change is stored but not reported.
 */
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Enums;
using OpcServerFramework;
using System.Collections.Generic;

namespace Ixdalin.MAP.OPC.Interface
{
    public class OPCArea : Area, IOPCDevice
    {
        public OPCArea(string name, string siid, ReadyToArmStateType readyToArmState, Panel panel, int refreshTime)
            : base(name, siid, readyToArmState, panel, refreshTime)
        { }

        public ICombiLeaf AreaNode { get; private set; }
        public ICombiLeaf ReadyToArmNode { get; private set;}

        public override StateType State
        {
            get { return base.State; }
            set 
            {
                base.State = value;

                ICombiLeaf node;
                // In tree view OPCNode is a node rather than a leaf, so the state goes to
                // AreaNode; in flat view OPCNode is itself the state leaf.
                if (((OPCPanel)Panel).UseTreeView)
                {
                    node = AreaNode;
                }
                else
                {
                    node = (ICombiLeaf)OPCNode;
                }

                if (StateChangedHandler != null)
                { 
                    StateChangedHandler.HandleStateChange(node, value); 
                }
            }
        }

        public StateChangedHandler StateChangedHandler { get; set; }

        public override ReadyToArmStateType ReadyToArmState
        {
            get
            {
                return base.ReadyToArmState;
            }
            set
            {
                base.ReadyToArmState = value;

                if (StateChangedHandler != null)
                {
                    StateChangedHandler.HandleReadyToArmStateChange(ReadyToArmNode, value);
                }
            }
        }

        public ICombiItem OPCNode { get; private set; }
        public IAeCategory Category { get; set; }

        public void OPCInit(ICombiNode combiNode, Dictionary<string, IDetectorType> detectorTypes)
        {
            // For example, Name "Hall" gives "Hall (ready to arm)".
            var readyToArmName = string.Format("{0} (ready to arm)", Name);
            // Throws KeyNotFoundException when detectorTypes has no "area" entry.
            var type = detectorTypes["area"];
            if(((OPCPanel)Panel).UseTreeView)
            {
                OPCNode = combiNode.CreateNewNode(Name);
                AreaNode = ((ICombiNode)OPCNode).CreateNewLeaf(type, Name, Hierarchy.Level2);
                AreaNode.Description = Name;

                ReadyToArmNode = ((ICombiNode)OPCNode).CreateNewLeaf(type, readyToArmName, Hierarchy.Level2);
            }
            else
            {
                OPCNode = combiNode.CreateNewLeaf(type, Name, Hierarchy.Level2);
                ((ICombiLeaf)OPCNode).Description = Name;

                ReadyToArmNode = combiNode.CreateNewLeaf(type, readyToArmName, Hierarchy.Level2);
            }

            ReadyToArmNode.Description = readyToArmName;

            // Both setters run here, so a handler attached before OPCInit reports Unknown for both
            // leaves.
            State = StateType.Unknown;
            ReadyToArmState = ReadyToArmStateType.Unknown;
        }
    }
}
