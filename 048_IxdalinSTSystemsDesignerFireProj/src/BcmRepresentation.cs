/*
 * Adds a double-battery flag to the auxiliary-source representation and prints the current limit,
 * capacity limit, flag and the first two auxiliary entries.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

using Ixdalin.ST.SystemsDesigner.Foundation;

internal class BcmRepresentation : AuxSourceRepresentation
{
    public bool DoubleBattery;    // Do we accept a second battery?

    public override string ToString()
    {
        return $"BCM Current:{OverallLimit} Capacity:{CapacityLimit} Double:{DoubleBattery}\r\n"+
            $"  AUX1:{Auxs[0]}\r\n"+
            $"  AUX2:{Auxs[1]}\r\n";
    }
}
