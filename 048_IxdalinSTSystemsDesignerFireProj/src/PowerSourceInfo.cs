/*
 * Plain record of a node's power source: its aux power name, hub interface, hub product and index.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal class PowerSourceInfo
  {
    public Node Node { get; set; }

    public string AuxPower { get; set; }

    public InterfaceInfo InterfaceToHub { get; set; }

    public ProductInfo HubProduct { get; set; }

    public int Index { get; set; }
  }
}
