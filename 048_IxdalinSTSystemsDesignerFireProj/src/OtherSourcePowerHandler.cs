using System.Collections.Generic;
using System.Linq;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace  Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Power handler for other devices that are not defined but can be powered by other auxiliary power sources devices.
    /// </summary>
    internal class OtherSourcePowerHandler : IPowerHandler, IAuxPowerHandler, IPipelineCalculator
    {
        /// <summary>
        /// The model helper
        /// </summary>
        private readonly IModelHelper _modelHelper;

        /// <summary>
        /// The power scheme data service
        /// </summary>
        private readonly PowerSchemeDataService _powerSchemeDataService;

        /// <summary>
        /// The runtime helper
        /// </summary>
        private readonly IRuntimeHelper _runtimeHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="OtherSourcePowerHandler"/> class.
        /// </summary>
        /// <param name="modelHelper">The model helper.</param>
        /// <param name="powerSchemeDataService">The power scheme data service.</param>
        /// <param name="runtimeHelper">The runtime helper.</param>
        public OtherSourcePowerHandler(IModelHelper modelHelper, PowerSchemeDataService powerSchemeDataService, IRuntimeHelper runtimeHelper)
        {
            this._modelHelper = modelHelper;
            this._powerSchemeDataService = powerSchemeDataService;
            this._runtimeHelper = runtimeHelper;
        }

        /// <summary>
        /// Gets the name of the power source.
        /// </summary>
        /// <value>
        /// The name of the power source.
        /// </value>
        public string PowerSourceName => FireModelDefinitions.AuxPowerOther;

        /// <summary>   
        /// Calculate current and voltage value when AuxLine  added to interface module.   
        /// </summary>   
        /// <param name="node">New added Node object.</param>   
        /// <param name="interfaceInfo">InterfaceInfo information for both parent and child node.</param>   
        /// <param name="upNode">Upper node to current node of property bags.</param>   
        /// <param name="data">Current data value of current node object.</param>   
        /// <returns>The updated PowerSchemeCurrentData value.</returns> 
        public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
        {
            // The real work is deferred to a pipeline step (Calculate with a context), so the zero
            // returned here means this node adds no direct current.
            node.RuntimeContext.Runtime.DoTransactionInCurrent(s => s.AddPipeline(this, node), nameof(this.Add));

            return PowerSchemeCurrentData.Zero;
        }

        /// <summary>
        /// Calculate current and voltage value for the interface module node.
        /// </summary>   
        /// <param name="node">Node object for which current is to be calculated.</param>  
        /// <returns>The calculated PowerSchemeCurrentData value.</returns> 
        public PowerSchemeCurrentData Calculate(Node node)
        {
            // Like Add, this only schedules the pipeline, so repeated calls may queue the node
            // more than once.
            node.RuntimeContext.Runtime.DoTransactionInCurrent(s => s.AddPipeline(this, node), nameof(this.Calculate));

            return PowerSchemeCurrentData.Zero;
        }

        /// <summary>
        /// Calculates all current of the nodes from the power gathering.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="context">The context.</param>
        /// <exception cref="System.ArgumentNullException">Node is not defined.</exception>
        public void Calculate(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // Consumers are grouped by product id and their counts are summed, so two nodes of the
            // same product appear as one entry.
            IEnumerable<AuxConsumerInfo> auxPower = this._powerSchemeDataService.GetPowerUpConnections(node).SelectMany(s => s.Nodes)
                                 .GroupBy(n => n.ProductInfo.Id)
                                 .Select(
                                     g => new AuxConsumerInfo(g.Key, (from n in g select n.Count).Sum()));
            // A source with no powered consumers is removed from the model instead of being kept
            // as an empty calculated node.
            if (!auxPower.Any())
            {
                this._runtimeHelper.Remove(node, context);
                return;
            }

            // The assignment has no source name (null); the calculated name marks it as the
            // "other" supply.
            node.PropertyBag.SetProperty(FireModelDefinitions.AuxAssignments, new AuxAssignments(null, auxPower));
            node.PropertyBag.SetProperty(FireModelDefinitions.CalculatedName, FireModelDefinitions.AuxPowerOther);
            // Flagging the node as calculated marks it as generated by the pipeline rather than
            // placed by the user.
            node.CalculatedNode = true;
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="sourceInfo">The source information.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        public string GetDefaultValue(Node node, PowerSourceInfo sourceInfo)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns the possible values for aux voltage.
        /// </summary>      
        /// <param name="node">Node object.</param>
        /// <returns>The possible values for aux voltage.</returns> 
        public string[] GetPossibleValues(Node node)
        {
            // Null, not an empty array, signals that no voltage choices exist; callers must handle
            // null.
            return null;
        }

        /// <summary>   
        /// Calculate current and voltage value for each power source.   
        /// </summary>   
        /// <param name="auxSupply">New added Node object.</param>   
        /// <param name="interfaceInfo">InterfaceInfo information for both parent and child node.</param>   
        /// <param name="node">Node object for which current is to be calculated.</param>   
        /// <returns>The calculated PowerSchemeCurrentData value.</returns> 
        public PowerSchemeCurrentData ZoneChanged(Node auxSupply, InterfaceInfo interfaceInfo, Node node)
        {
            return new PowerSchemeCurrentData(PowerSchemeCurrent.Zero, PowerSchemeCurrent.Zero);
        }
    }
}
