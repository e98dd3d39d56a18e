/*
 * Holds an FPP source's zone and loop, and prints its current limit, capacity, zone and first two
 * AUX entries, so Auxs needs at least two items.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal class FppRepresentation : AuxSourceRepresentation
  {
    public string Zone;
    public Node Loop;

    public override string ToString()
    {
      return string.Format("FPP Current:{0} Capacity:{1} Zone:{2}\r\n  AUX1:{3}\r\n  AUX2:{4}\r\n", (object) this.OverallLimit, (object) this.CapacityLimit, (object) this.Zone, (object) this.Auxs[0], (object) this.Auxs[1]);
    }
  }
}
