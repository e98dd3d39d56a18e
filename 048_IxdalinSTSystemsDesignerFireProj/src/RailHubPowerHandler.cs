/*
 * Handles the rail aux power source, offering no selectable values or default and recomputing
 * output current on zone changes.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class RailHubPowerHandler(PowerSchemeDataService data, PowerSchemeCalculator calculator) : DefaultPowerHandler(data, calculator), IAuxPowerHandler
{
    public string PowerSourceName => FireModelDefinitions.AuxPowerRail;

    public string[] GetPossibleValues(Node node) => [];

    public string GetDefaultValue(Node node, PowerSourceInfo sourceInfo) => null;

    /// <summary>
    /// Uses only the aux supply, ignoring interface and node, to get the calculator's output
    /// current.
    /// </summary>
    public PowerSchemeCurrentData ZoneChanged(Node auxSupply, InterfaceInfo interfaceInfo, Node node) => _calculator.GetOutputCurrent(auxSupply);
}
