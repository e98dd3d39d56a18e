/*
 * Lets the panel build each device's OPC item through OPCInit and route its state changes through
 * StateChangedHandler.
 */
using System.Collections.Generic;
using OpcServerFramework;

namespace Ixdalin.MAP.OPC.Interface
{
 
    public interface IOPCDevice
    {
        ICombiItem OPCNode { get; }

        void OPCInit(ICombiNode combiNode, Dictionary<string, IDetectorType> detectorTypes);

        StateChangedHandler StateChangedHandler { get; set; }
    }
}
