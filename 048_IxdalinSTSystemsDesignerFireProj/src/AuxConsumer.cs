/*
 * Mutable record of a consuming node with its zone, power-scheme currents and single-unit peak
 * inrush alarm value; ToString returns the node's product Ctn.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class AuxConsumer
{
    public Node Node { get; set; }
    public string Zone { get; set; }
    public PowerSchemeCurrent Current { get; set; }
    public PowerSchemeCurrent SingleCurrent { get; set; }
    public decimal SingleMaxInrushAlarm { get; set; }
    public override string ToString() => Node.ProductInfo.Ctn;
}
