/*
 * Handles auxiliary power from a CZM source by reusing the base handler's data service and
 * calculator: it offers no selectable values and no default, and a zone change simply passes on
 * the supply's output current.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System.Resources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class CzmPowerHandler : DefaultPowerHandler, IAuxPowerHandler
    {
        public CzmPowerHandler(PowerSchemeDataService data, PowerSchemeCalculator calculator):
            base(data, calculator)
        {
        }

        #region IAuxPowerHandler Members

        public string PowerSourceName => FireModelDefinitions.AuxPowerCZM;

        /// <summary>
        /// Returns an empty array rather than null, whatever the node.
        /// </summary>
        public string[] GetPossibleValues(Node node)
        {
            return Array.Empty<string>();
        }

        /// <summary>
        /// Always null, meaning no default for any node or source.
        /// </summary>
        public string GetDefaultValue(Node node, PowerSourceInfo sourceInfo)
        {
            return null;
        }

        public PowerSchemeCurrentData ZoneChanged(Node auxSupply, InterfaceInfo interfaceInfo, Node node)
        {
            // CZM has no own current consumption, so just return current of previous zone
            return _calculator.GetOutputCurrent(auxSupply);
        }
        #endregion
    }
}
