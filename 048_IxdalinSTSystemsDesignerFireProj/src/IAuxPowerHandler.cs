/*
 * Contract for an auxiliary power source: its name, the values offered for a node, a default
 * picked using source information, and the current data returned after a zone change.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal interface IAuxPowerHandler
  {
    string PowerSourceName { get; }

    string[] GetPossibleValues(Node node);

    string GetDefaultValue(Node node, PowerSourceInfo sourceInfo);

    PowerSchemeCurrentData ZoneChanged(Node auxSupply, InterfaceInfo interfaceInfo, Node node);
  }
}
