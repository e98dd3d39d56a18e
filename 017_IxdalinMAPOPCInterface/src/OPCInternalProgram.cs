/*
 * Wraps an InternalProgram as a single OPC leaf. OPCInit creates the leaf at Level1 under the
 * given node and sets State, and the State override reports each change to StateChangedHandler
 * when one is set.
 */
using System.Collections.Generic;
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Enums;
using OpcServerFramework;

namespace Ixdalin.MAP.OPC.Interface
{
    public class OPCInternalProgram : InternalProgram, IOPCDevice
    {
        public OPCInternalProgram(string name, string siid, int number, ReadyToArmStateType readyToArmState, Panel panel, int refreshTime)
            : base(name, siid, number, readyToArmState, panel, refreshTime)
        { }

        public override StateType State
        {
            get { return base.State; }
            set
            {
                base.State = value;

                if (StateChangedHandler != null)
                {
                    // OPCInit always creates OPCNode as a leaf, so this as-cast yields null only
                    // before OPCInit.
                    StateChangedHandler.HandleStateChange(OPCNode as ICombiLeaf, value);
                }
            }
        }
        
        public StateChangedHandler StateChangedHandler { get; set; }

        public ICombiItem OPCNode { get; private set; }

        public void OPCInit(ICombiNode combiNode, Dictionary<string, IDetectorType> detectorTypes)
        {
            OPCNode = combiNode.CreateNewLeaf(detectorTypes["internalprogram"], Name, Hierarchy.Level1);
            ((ICombiLeaf)OPCNode).Description = Name;

            State = StateType.Unknown;
            // ReadyToArmState is not overridden in this class, so this assignment goes to the base
            // setter and this class adds no handler call for it.
            ReadyToArmState = ReadyToArmStateType.Unknown;
        }
    }
}
