/*
 * Wraps an Output as one Level2 OPC leaf named after the output. OPCInit creates the leaf and sets
 * State to Unknown, and the State override forwards each change to StateChangedHandler for that
 * leaf when a handler is set.
 */
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Enums;
using OpcServerFramework;
using System.Collections.Generic;

namespace Ixdalin.MAP.OPC.Interface
{
    public class OPCOutput : Output, IOPCDevice
    {
        public OPCOutput(string name, string siid, OutputType outputType, Panel panel, int refreshTime)
            : base(name, siid, outputType, panel, refreshTime)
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
            // Needs an "output" entry in detectorTypes; otherwise the indexer throws
            // KeyNotFoundException.
            OPCNode = combiNode.CreateNewLeaf(detectorTypes["output"], Name, Hierarchy.Level2);
            ((ICombiLeaf)OPCNode).Description = Name;

            State = StateType.Unknown;
        }
    }
}
